/*
 * An empty behaviour whose Start and Update do nothing.
 */
using UnityEngine;

public class WaffenIconAktiv : MonoBehaviour
{
    void Start()
    {

    }
    void Update()
    {

    }
}

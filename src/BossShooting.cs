/*
 * Makes a boss fire volleys of bullets. Every bulletDelay seconds Update rolls a random pattern,
 * and each roll can start another coroutine. Coroutines run side by side and all change the shared
 * bombOffset, which sets how many bullets Attack spawns and how widely they spread.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BossShooting : MonoBehaviour
{

    public Transform firePoint;
    public GameObject bulletPrefab;
    public float bulletDelay = 0.01f;
    public float bombOffset = 1300f;
    private float spreadrotation = 1f;
    private float timer = 0;
    private float newtimer = 0;
    private float timer0 = 0;
    public float wartezeit1 = 0.1f;
    public float bombDistance;

    // Update is called once per frame
    void Update()
    {

        timer += Time.deltaTime;
        // timer is reset after the roll. AngriffsMuster1 and AngriffsMuster2 also zero it whenever
        // they reset bombOffset.
        if (timer > bulletDelay)
        {
            Behavior();
            timer = 0;
        }
    }

    void Behavior()
    {
        // The int overload excludes the upper bound, so the result is 1 to 9; only 1, 2 and 3 do
        // anything, each with odds of 1 in 9.
        int newrandom = Random.Range(1, 10);

        if (newrandom == 1)
        {
            Debug.Log("Angriff 1");
            // newtimer grows only on rolls of 1. AngriffsMuster1 starts once those frames together
            // reach wartezeit1.
            newtimer += Time.deltaTime;
            if (newtimer >= wartezeit1)
            {
                StartCoroutine(AngriffsMuster1());
                newtimer = 0;
            }
        }
        else if (newrandom == 2)
        {
            StartCoroutine(AngriffsMuster2());
        }
        else if (newrandom == 3)
        {
            Debug.Log("Angriff Warten");
            StartCoroutine(Machtnix());
        }
    }

    //Methoden
    IEnumerator AngriffsMuster1()
    {
        // timer0 only grows, so once it passes 0.01 the inner check always passes.
        timer0 += Time.deltaTime;
        for (int i = 0; i < 100; i++)
        {
            if (timer0 > 0.01f)
            {
                Attack();
                // From the default 1300, the first volley makes it 1310, which is at least 500. It
                // is then reset to 300 and the coroutine ends after that one volley.
                bombOffset += 10;
                if (bombOffset >= 500)
                {
                    bombOffset = 300;
                    timer = 0;
                    yield break;
                }
                yield return new WaitForSecondsRealtime(1f);
            }
        }
    }

    /// <summary>
    /// A roll of 2 starts this coroutine. It narrows the spread by 20 per volley and resets it to
    /// 800 at 600 or below without stopping.
    /// </summary>
    IEnumerator AngriffsMuster2()
    {
        timer0 += Time.deltaTime;
        for (int i = 0; i < 100; i++)
        {
            if (timer0 > 0.01f)
            {
                Attack();
                bombOffset -= 20;
                if (bombOffset <= 600)
                {
                    bombOffset = 800;
                    timer = 0;
                }
                yield return new WaitForSecondsRealtime(5f);
            }
        }
    }

    IEnumerator Machtnix()
    {
        // Only waits 10 real seconds. It holds back no other pattern.
        yield return new WaitForSecondsRealtime(10f);
    }

    void Attack()
    {

        Quaternion rotation = firePoint.rotation;
        // One bullet for every multiple of 100 below bombOffset. Example: 300 gives i = 0, 100 and
        // 200, which is three bullets at yaw offsets of -150, -50 and 50 degrees.
        for (int i = 0; i < bombOffset; i++)
        {
            float offset = i - bombOffset / 2f * spreadrotation;
            if (i % 100 == 0)
            {
                rotation = Quaternion.Euler(firePoint.eulerAngles.x, firePoint.eulerAngles.y + offset, firePoint.eulerAngles.z);
                Vector3 tempPos = firePoint.position;
                // The fire point is moved bombDistance along world z for the spawn and then put
                // back. Only the spawn position changes.
                firePoint.transform.position = new Vector3(firePoint.position.x, firePoint.position.y, firePoint.position.z + bombDistance);
                Instantiate(bulletPrefab, firePoint.position, rotation);
                firePoint.position = tempPos;

            }
        }
    }
}

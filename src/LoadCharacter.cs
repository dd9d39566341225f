using UnityEngine;
using UnityEngine.UI;

public class LoadCharacter : MonoBehaviour
    {
    public GameObject[] characterPrefabs;
    public Transform spawnPoint;

    void Start()
    {
        // The choice ChaSel and CharacterSelection store; an absent key gives 0. It must index into
        // characterPrefabs.
        int selectedCharacter = PlayerPrefs.GetInt("CharacterSelected");
        GameObject shiftObj = Instantiate(characterPrefabs[selectedCharacter], spawnPoint.position, Quaternion.identity);
    }
    }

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
        GameObject spawnedCharacter = Instantiate(characterPrefabs[selectedCharacter], spawnPoint.position, Quaternion.identity);

        // GameControler flies the ship off at the level's end through the slot for its kind.
        GameControler gameControler = FindObjectOfType<GameControler>();
        if (spawnedCharacter.GetComponent<Accelerometer>() != null) gameControler.Bee = spawnedCharacter;
        if (spawnedCharacter.GetComponent<AccelerometerBumblebee>() != null) gameControler.Bumblebee = spawnedCharacter;
        if (spawnedCharacter.GetComponent<AccelerometerHornet>() != null) gameControler.Hornet = spawnedCharacter;
    }
    }

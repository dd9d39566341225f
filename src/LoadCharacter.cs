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

        // GameControler flies the ship off at the level's end through the slot for its kind.
        GameControler gameControler = FindObjectOfType<GameControler>();
        if (shiftObj.GetComponent<Accelerometer>() != null) gameControler.Bee = shiftObj;
        if (shiftObj.GetComponent<AccelerometerBumblebee>() != null) gameControler.Bumblebee = shiftObj;
        if (shiftObj.GetComponent<AccelerometerHornet>() != null) gameControler.Hornet = shiftObj;
    }
    }

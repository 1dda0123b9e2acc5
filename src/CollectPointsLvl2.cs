/*
 * When any collider enters this trigger, it plays the sound, adds one to the shared static score
 * and removes this pickup.
 */
using UnityEngine;

public class CollectPointsLvl2 : MonoBehaviour
{
    public AudioSource collectSound;

    void OnTriggerEnter(Collider other)
    {
        collectSound.Play();
        ScoringSystemLvl2.theScore += 1;
        Destroy(gameObject);
    }

   
}

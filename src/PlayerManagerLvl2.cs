/*
 * Exposes the player object through a static instance; each Awake overwrites it, so the last one
 * wins.
 */
using UnityEngine;

public class PlayerManagerLvl2 : MonoBehaviour
{
    #region Singleton

    public static PlayerManagerLvl2 instance;

    void Awake()
    {
        instance = this;
    }

    #endregion

    public GameObject player;
}

/*
 * Spawns the character chosen by the static CharacterToLoad as a child at this object's position
 * and rotation. That value must be set before Awake runs. Each of the three known values maps to
 * the same Resources path, and if that asset cannot be loaded, Girl_rig is used instead.
 */
using System;
using UnityEngine;

public class JuingongBurugi : Singleton<JuingongBurugi>
{
    public static Character CharacterToLoad;

    private GameObject character;
    
    private void Awake()
    {
        var loc = string.Empty;
        switch (CharacterToLoad)
        {
            case Character.JUDY:
                loc = "Character/judy";
                break;
            case Character.KKA:
                loc = "Character/judy";
                break;
            case Character.INO:
                loc = "Character/judy";
                break;
            default:
                // Any value other than the three listed stops Awake with an exception, before
                // anything is loaded.
                throw new ArgumentOutOfRangeException();
        }

        var _prefab = Resources.Load<GameObject>(loc);
        // Resources.Load returns null for a missing asset, which triggers the fallback.
        if (_prefab == null)
        {
            _prefab = Resources.Load<GameObject>("Character/Girl_rig");
        }
        
        character = Instantiate(_prefab, transform.position,
            transform.rotation);
        character.transform.parent = transform;
    }
}

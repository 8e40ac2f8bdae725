/*
 * Keeps one instance alive across scene loads and reads and writes saved settings through
 * EncryptedPlayerPrefs: ten unlock flags for extra foods, keyed CurExFoodA and CurExFood1 to
 * CurExFood9, plus morning set, ads and parent modes. Each getter returns 0 when nothing is
 * stored. ExFoodPossible and SetExFood map an index from 0 to 9 onto those flags, with index 0
 * going to the A key.
 */
using UnityEngine;

public class LocalDataController : MonoBehaviour
{
    public static LocalDataController Instance;

    private void Awake()
    {
        // The first instance becomes Instance and survives scene loads; later ones remove only
        // this component, leaving their game object in place.
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(this);
        }

        // Runs for every instance, duplicates included, so the key list is assigned again each
        // time a copy wakes.
        EncryptedPlayerPrefs.keys = new string[] { "KEY_PLACEHOLDER_1", "KEY_PLACEHOLDER_2", "KEY_PLACEHOLDER_3", "KEY_PLACEHOLDER_4", "KEY_PLACEHOLDER_5" };
    }

    void Start()
    {
    }

    public int GetCurExFoodA()
    {
        // Returns the stored value, or 0 when the key has never been written.
        return EncryptedPlayerPrefs.GetInt("CurExFoodA", 0);
    }
    public void SetCurExFoodA(int i)
    {
        EncryptedPlayerPrefs.SetInt("CurExFoodA", i);
    }
    public int GetCurExFood1()
    {
        return EncryptedPlayerPrefs.GetInt("CurExFood1", 0);
    }
    public void SetCurExFood1(int i)
    {
        EncryptedPlayerPrefs.SetInt("CurExFood1", i);
    }
    public int GetCurExFood2()
    {
        return EncryptedPlayerPrefs.GetInt("CurExFood2", 0);
    }
    public void SetCurExFood2(int i)
    {
        EncryptedPlayerPrefs.SetInt("CurExFood2", i);
    }
    public int GetCurExFood3()
    {
        return EncryptedPlayerPrefs.GetInt("CurExFood3", 0);
    }
    public void SetCurExFood3(int i)
    {
        EncryptedPlayerPrefs.SetInt("CurExFood3", i);
    }
    public int GetCurExFood4()
    {
        return EncryptedPlayerPrefs.GetInt("CurExFood4", 0);
    }
    public void SetCurExFood4(int i)
    {
        EncryptedPlayerPrefs.SetInt("CurExFood4", i);
    }
    public int GetCurExFood5()
    {
        return EncryptedPlayerPrefs.GetInt("CurExFood5", 0);
    }
    public void SetCurExFood5(int i)
    {
        EncryptedPlayerPrefs.SetInt("CurExFood5", i);
    }
    public int GetCurExFood6()
    {
        return EncryptedPlayerPrefs.GetInt("CurExFood6", 0);
    }
    public void SetCurExFood6(int i)
    {
        EncryptedPlayerPrefs.SetInt("CurExFood6", i);
    }
    public int GetCurExFood7()
    {
        return EncryptedPlayerPrefs.GetInt("CurExFood7", 0);
    }
    public void SetCurExFood7(int i)
    {
        EncryptedPlayerPrefs.SetInt("CurExFood7", i);
    }
    public int GetCurExFood8()
    {
        return EncryptedPlayerPrefs.GetInt("CurExFood8", 0);
    }
    public void SetCurExFood8(int i)
    {
        EncryptedPlayerPrefs.SetInt("CurExFood8", i);
    }
    public int GetCurExFood9()
    {
        return EncryptedPlayerPrefs.GetInt("CurExFood9", 0);
    }
    public void SetCurExFood9(int i)
    {
        EncryptedPlayerPrefs.SetInt("CurExFood9", i);
    }

    public int GetMorningSet()
    {
        return EncryptedPlayerPrefs.GetInt("MorningSet", 0);
    }
    public void SetMorningSet(int i)
    {
        EncryptedPlayerPrefs.SetInt("MorningSet", i);
    }

    public int GetAdsMode()
    {
        return EncryptedPlayerPrefs.GetInt("AdsSet", 0);
    }
    public void SetAdsMode(int i)
    {
        EncryptedPlayerPrefs.SetInt("AdsSet", i);
    }

    public int GetParentMode()
    {
        return EncryptedPlayerPrefs.GetInt("Parent", 0);
    }
    public void SetParentMode(int i)
    {
        EncryptedPlayerPrefs.SetInt("Parent", i);
    }

    public bool ExFoodPossible(int i)
    {
        // A flag counts as unlocked only when it equals exactly 1; any other stored value, or an
        // index outside 0 to 9, gives false. For example, index 3 reads CurExFood3.
        switch (i)
        {
            case 0:
                if (GetCurExFoodA() == 1)
                    return true;
                break;
            case 1:
                if (GetCurExFood1() == 1)
                    return true;
                break;
            case 2:
                if (GetCurExFood2() == 1)
                    return true;
                break;
            case 3:
                if (GetCurExFood3() == 1)
                    return true;
                break;
            case 4:
                if (GetCurExFood4() == 1)
                    return true;
                break;
            case 5:
                if (GetCurExFood5() == 1)
                    return true;
                break;
            case 6:
                if (GetCurExFood6() == 1)
                    return true;
                break;
            case 7:
                if (GetCurExFood7() == 1)
                    return true;
                break;
            case 8:
                if (GetCurExFood8() == 1)
                    return true;
                break;
            case 9:
                if (GetCurExFood9() == 1)
                    return true;
                break;
        }
        return false;
    }

    public void SetExFood(int i)
    {
        // Writes 1 to the matching flag; an index outside 0 to 9 writes nothing.
        switch (i)
        {
            case 0:
                SetCurExFoodA(1);
                break;
            case 1:
                SetCurExFood1(1);
                break;
            case 2:
                SetCurExFood2(1);
                break;
            case 3:
                SetCurExFood3(1);
                break;
            case 4:
                SetCurExFood4(1);
                break;
            case 5:
                SetCurExFood5(1);
                break;
            case 6:
                SetCurExFood6(1);
                break;
            case 7:
                SetCurExFood7(1);
                break;
            case 8:
                SetCurExFood8(1);
                break;
            case 9:
                SetCurExFood9(1);
                break;
        }
    }

    public bool IsAllOpened()
    {
        // Looks only at flag A, so it returns true once A holds any nonzero value, whatever flags
        // 1 to 9 hold.
        if (GetCurExFoodA() == 0)
        {
            return false;
        }
        return true;
    }

    public void SetExFood()
    {
        // Unlocks flag A only while it is still 0; no other flag is touched.
        if (GetCurExFoodA() == 0)
        {
            SetCurExFoodA(1);
            return;
        }
    }

    public void Init()
    {

    }
}

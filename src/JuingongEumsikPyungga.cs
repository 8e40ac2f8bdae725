/*
 * Holds tuning numbers for judging food as an asset, which can be created from the
 * Inventory/FoodEvaluation menu. It stores per-ingredient values, condiment values each paired
 * with a threshold, four preference weights and five cooking-method multipliers. Every value can
 * be edited per asset in the inspector.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Data", menuName = "Inventory/FoodEvaluation", order = 1)]
public class JuingongEumsikPyungga : ScriptableObject
{
    public float Potato;
    public float Banana;
    public float Carrot;
    public float Chicken;
    public float Eggplant;
    public float Steak;
    public float Bread;
    public float Corn;
    public float Fish;
    public float Meshroom;
    public float Onion;
    public float Orange;
    public float Sausage;
    public float Shrimp;
    public float Strawberry;
    public float Tomato;
    public float Watermelon;
    public float Zucchini;
    public float Kiwi;
    public float Bacon;
    public float Egg;
    public float fryEgg;
    public float Neutral;
    
    public float SaltValue;
    public float PepperValue;
    public float HotValue;
    public float SourValue;
    public float SoyValue;
    public float KetchupValue;
    public float DressingValue;

    /// <summary>
    /// Every condiment threshold defaults to 0.5.
    /// </summary>
    public float SaltThreshold = 0.5f;
    public float PepperThreshold = 0.5f;
    public float HotThreshold = 0.5f;
    public float SourThreshold = 0.5f;
    public float SoyThreshold = 0.5f;
    public float KetchupThreshold = 0.5f;
    public float DressingThreshold = 0.5f;
    
    /// <summary>
    /// Preference weights default to symmetric pairs: Love 4 against Hate -4, and Like 2 against
    /// Dislike -2.
    /// </summary>
    public float Love = 4;
    public float Like = 2;
    public float Dislike = -2;
    public float Hate = -4;
    
    /// <summary>
    /// Each cooking-method multiplier defaults to 1.
    /// </summary>
    public float Fryed = 1;
    public float Boiled = 1;
    public float Baked = 1;
    public float DeepFryed = 1;
    public float Sliced = 1;
}

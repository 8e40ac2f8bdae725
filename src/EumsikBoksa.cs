/*
 * ScriptableObject asset, made from the Inventory/MapBluePrint menu, holding one ingredient's
 * data: scale factors, liquid and boiled tint colours, textures for the raw, baked, fried and
 * deep-fried looks, display and hull meshes, and an ingredient kind.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Data", menuName = "Inventory/MapBluePrint", order = 1)]
public class EumsikBoksa : ScriptableObject
{
	public float Scale;       //비율
	public float ColMeshSCale; //충돌메쉬 SCale
	public float DomaScale;    //도마 SCale
	public float FridgeFoodDragOffset;
	public Vector3 SikdangColMeshScale;
	public float SikdangScale;
	public float JubangScale;

	public Color LiquidColor = Color.white; //음료에 Spice 친 색깔값.
	public Color LiquidBoiledColor = Color.white;
	public Color LiquidFryedColor = Color.white;
	public Color LiquidBakedColor = Color.white;
	public Color LiquidDeepFryedColor = Color.white;
	public Color BoiledColor = Color.white;
	
	public ProxyTexture Texture; //메인으로 보여줄 Tex
	public ProxyTexture BakedTexture; 
	public ProxyTexture FryedTexture;
	public ProxyTexture DeepFryedTexture;
	public Mesh DisplayMesh;
	public Mesh HullMesh;
	public EumsikJongryu Type;
}

public enum EumsikJongryu //식재료 종류
{
	/// <summary>
	/// NONE sits at -1, so POTATO starts at zero and the rest count up in the order listed.
	/// </summary>
	NONE = -1,
	POTATO, BANANA, CARROT, CHICKEN, EGGPLANT, STEAK, BREAD, CORN, FISH, MUSHROOM, ONION, ORANGE, SAUSAGE, SHRIMP, STRAWBERRY, TOMATO, WATERMELON,
	ZUCCHINI, KIWI, BACON, EGG, FRYEGG, PARSLEY
}

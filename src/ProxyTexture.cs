/*
 * An asset that picks one of three Resources textures using device filters and loads it lazily.
 * GetTexture loads on first use. Load tries the high-res filter, then the medium-res filter, then
 * falls back to the default path. Unload releases the loaded texture asset.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Data", menuName = "Inventory/ProxyTexture", order = 1)]
public class ProxyTexture : ScriptableObject {
    public DeviceLockFilter HighResFilter;
    public DeviceLockFilter MediumResFilter;
    public string HighResTexture;
    public string MediumResTexture;
    public string DefaultResTexture;

    private Texture2D texture;



    //texture2d 사용하기
    public Texture2D GetTexture() {
        if (texture == null) {
            Load();
        }
        return texture;
    }

    //resolution 따라 텍스쳐 differ 
    public void Load() {
        if (HighResFilter != null && HighResFilter.Passed) {
            texture = Resources.Load<Texture2D>(HighResTexture);
        }
        else if (MediumResFilter != null && MediumResFilter.Passed) {
            texture = Resources.Load<Texture2D>(MediumResTexture);
        }
        else {
            // The default path is loaded as a generic Texture and cast with as, so an asset that
            // is not a Texture2D gives null here.
            texture = Resources.Load<Texture>(DefaultResTexture) as Texture2D;
        }
    }

    //메모리 언로드
    public void Unload() {
        if (texture == null) {
            return;
        }

        Resources.UnloadAsset(texture);
    }

}

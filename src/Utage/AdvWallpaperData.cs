/*
 * Builds a wallpaper entry from texture setting data, marking it open when save data exists and
 * lists its key.
 */
namespace Utage
{

/// <summary>
/// 壁紙データ
/// </summary>
public class AdvWallpaperData
{
    //ラベル
    public string label;

    //開放されているか
    public bool isOpen;

    //コンストラクタ
    public AdvWallpaperData(AdvTextureSettingData TextureData, AdvGallerySaveData saveData)
    {
        this.label = TextureData.Key;

        //開放されているか
        if ((saveData != null) && saveData.CheckWallpaperLabels(this.label))
        {
            // Otherwise isOpen stays at its default false, including when saveData is null.
            this.isOpen = true;
        }
    }
}
}

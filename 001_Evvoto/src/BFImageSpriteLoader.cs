/*
 * Sprite loader for an Image: it records the image's colour and hides the image as fully
 * transparent, then applies the loaded sprite and restores that colour.
 */
using UnityEngine;
using UnityEngine.UI;
using Evvoto.Framework;

public class BFImageSpriteLoader : BFAssetLoader<Sprite> {

    Color OriginalColor;

    protected override void Start()
    {
        base.Start();

        var image = GetComponent<Image>();
        this.OriginalColor = image.color;
        image.color = new Color(0, 0, 0, 0);
    }

    protected override void SetLoadedAssetIntoComponent(Sprite asset)
    {
        var spriteImage = asset;
        var image = GetComponent<Image>();
        BFDebug.AssertNotNull(image);
        image.sprite = spriteImage;
        image.color = OriginalColor;
    }
}

/*
 * Sprite loader for a Button: Start saves the button image's colour and makes it fully transparent
 * before loading starts, and when the sprite arrives it is assigned and the saved colour restored.
 */
using UnityEngine;
using UnityEngine.UI;
using Evvoto.Framework;

public class BFButtonSpriteLoader : BFAssetLoader<Sprite>
{
    Color OriginalColor;

    protected override void Start()
    {
		Button button = GetComponent<Button>();
        var buttonImage = button.image;
        OriginalColor = buttonImage.color;
        buttonImage.color = new Color(0, 0, 0, 0);

        base.Start();
    }

    protected override void SetLoadedAssetIntoComponent(Sprite asset)
    {
        var buttonSprite = asset;
        var button = GetComponent<Button>();
        BFDebug.AssertNotNull(button);
        button.image.sprite = buttonSprite;
        button.image.color = OriginalColor;
    }
}

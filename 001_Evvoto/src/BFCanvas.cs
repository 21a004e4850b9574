/*
 * Component whose FinishedBuildingUI flag, when switched on, clears the sprites of every Image and
 * Button in the scene whose GameObject also carries the matching sprite loader. The generic
 * CleanWidgets finds loaders of a type, takes the widget on the same GameObject and applies an
 * action, skipping objects without that widget.
 */
using Evvoto.Framework;
using System;
using UnityEngine;
using UnityEngine.UI;

public class BFCanvas : MonoBehaviour
{
    [SerializeField]
    bool _FinishedBuildingUI;
    void Start()
    {
        BFDebug.AssertNotNull(this.FinishedBuildingUI);
    }
    
    public bool FinishedBuildingUI
    {
        get { return _FinishedBuildingUI; }
        set
        {
            // Only a false-to-true change triggers cleaning; setting true again, or setting false,
            // just stores the value.
            if (value != _FinishedBuildingUI && value == true)
                CleanWidgets();

            _FinishedBuildingUI = value;
        }
    }

    public void CleanWidgets()
    {
        CleanImages();
        CleanButtons();
    }

    private void CleanWidgets<WidgetType, LoaderType>(Action<WidgetType> action)
        where WidgetType : UnityEngine.Component
        where LoaderType : BFAssetLoader<Sprite>
    {
        var imageLoaders = GameObject.FindObjectsOfType<LoaderType>();
        foreach(var imageLoader in imageLoaders)
        {
            var spriteGM = imageLoader.gameObject;                    
            var widget = spriteGM.GetComponent<WidgetType>();
            if (widget != null)
            {
                action(widget);
            }
        }
    }

    private void CleanImages()
    {
        CleanWidgets<Image,BFImageSpriteLoader>(image=>
        {
            image.sprite = null;
        });
    }

    private void CleanButtons()
    {
        CleanWidgets<Button,BFButtonSpriteLoader>(button=>
        {
            button.image.sprite = null;
        });
    }
}

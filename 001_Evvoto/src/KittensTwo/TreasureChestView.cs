/*
 * A screen that shows a 3D treasure chest through a RawImage. Initialize adds the RawImage to its
 * container with a render texture loaded from Resources and instantiates the chest and its camera
 * at the origin. It then parents the chest to the camera at a fixed offset, rotation and scale.
 * CreateRewardSprite places sprites on that RawImage, so Initialize must run first. Destroying the
 * view also destroys the instantiated camera and chest.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Evvoto.KittensTwo
{
    public class TreasureChestView : Evvoto.Framework.ScreenView
    {
        [SerializeField]
        private GameObject ChestCameraObj;
        [SerializeField]
        private GameObject TreasureChestObj;
        [SerializeField]
        public GameObject RawImageContainer;
        [SerializeField]
        public GameObject ChestRewardSpriteObj;

        /// <summary>
        /// Set by Initialize to the instantiated chest's TreasureChestMerchant component.
        /// </summary>
        public TreasureChestMerchant Chest
        {
            get;
            set;
        }

        private Camera Cam
        {
            get;
            set;
        }

        private RawImage RawImage;

        public void Initialize()
        {
            RawImage = RawImageContainer.AddComponent<RawImage>();
            RawImage.texture = Resources.Load<Texture>("Textures/ChestRenderTexture");

  
            GameObject newTreasureChest = GameObject.Instantiate(TreasureChestObj);
            newTreasureChest.transform.position = Vector3.zero;          

            GameObject CameraObj= GameObject.Instantiate(ChestCameraObj);
            CameraObj.transform.position = Vector3.zero;
            Cam = CameraObj.GetComponent<Camera>();


            // The chest sits 40 units ahead of the camera and 7.21 below it, turned 218 degrees
            // about Y and scaled 11 times.
            newTreasureChest.transform.parent = CameraObj.transform;
            newTreasureChest.transform.localPosition = new Vector3(0, -7.21f, 40f);
            newTreasureChest.transform.localEulerAngles = new Vector3(0, 218f, 0);
            newTreasureChest.transform.localScale = new Vector3(11f, 11f, 11f);
            Chest = newTreasureChest.GetComponent<TreasureChestMerchant>();
        }

        public void CreateRewardSprite(string spriteName)
        {
            GameObject rewardSpriteObj = GameObject.Instantiate(ChestRewardSpriteObj);
            rewardSpriteObj.transform.parent = RawImage.transform;
            rewardSpriteObj.transform.localPosition = Vector3.zero;
            rewardSpriteObj.transform.localScale = new Vector3(1f, 1f, 1f);
            ChestRewardSprite rewardSprite = rewardSpriteObj.GetComponent<ChestRewardSprite>();
            // Each call adds another sprite centered on the RawImage; earlier sprites are not
            // removed.
            rewardSprite.Initiate(spriteName, new Vector2(0f,0f));

        }

        /// <summary>
        /// The camera and chest were instantiated outside this view's hierarchy, so they are
        /// destroyed explicitly.
        /// </summary>
        protected override void OnDestroy()
        {
            Destroy(Cam.gameObject);
            Destroy(Chest.gameObject);
            base.OnDestroy();
        }
    }
}

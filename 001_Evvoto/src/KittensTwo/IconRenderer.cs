/*
 * Renders icon images of bread meshes, chests and kitten prefabs to PNG files from the camera this
 * component sits on. Each public Render method activates the matching staging object and starts a
 * coroutine. The coroutine places the camera and light, then walks its asset list, poses the
 * subject and calls CaptureScreen. CaptureScreen draws the camera into a square RenderTexture and
 * writes the pixels as a PNG under Application.dataPath. Awake must have filled Cam and Light
 * before any render starts, and each group of parallel public arrays is read by one shared index.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;

namespace Evvoto.KittensTwo
{
    /// <summary>
    /// The Camera component must be on the same GameObject, because Awake takes Cam from it and the
    /// render coroutines move this transform as the camera position.
    /// </summary>
    public class IconRenderer : MonoBehaviour{
        [SerializeField] GameObject Bread;
        [SerializeField] GameObject Chest;

        /// <summary>
        /// The bread arrays are parallel: element i of the mesh, texture, type and name arrays
        /// describes one icon. The loop length comes from AllBreadMeshes, so the other three must
        /// be at least as long.
        /// </summary>
        public Mesh[] AllBreadMeshes;
        public Texture2D[] AllBreadTextures;
        public BreadMeshType[] AllBreadMeshTypes;
        public string[] AllBreadNames;

        /// <summary>
        /// The chest arrays are also parallel. The loop length comes from AllChestMeshes, so
        /// AllLidMeshes and AllChestTextures must be at least as long.
        /// </summary>
        public Mesh[] AllChestMeshes;
        public Mesh[] AllLidMeshes;
        public Texture2D[] AllChestTextures;

        private Camera Cam {get; set;}
        private Light Light {get; set;}

        /// <summary>
        /// GameObject.Find only returns an active object named exactly "Light"; if there is none,
        /// GetComponent is called on null and Awake throws.
        /// </summary>
        private void Awake(){
            Cam = GetComponent<Camera>();
            Light = GameObject.Find("Light").GetComponent<Light>();
        }

        /// <summary>
        /// Returns hand-tuned local Euler angles for each orientation group. An orientation without
        /// a case is left unrotated at Vector3.zero.
        /// </summary>
        private Vector3 GetBreadRotation(BreadOrientationType orientationType){
            switch (orientationType){
                case BreadOrientationType.BREAD:
                    return new Vector3(249.9f, 155, 0);

                case BreadOrientationType.TAIYAKI:
                   return new Vector3(328, 205.5f, 0);

                case BreadOrientationType.STEAMED_BUN:
                    return new Vector3(290, -180, 0);

                case BreadOrientationType.KOROKKE:
                    return new Vector3(303, 151.38f, 0);

                case BreadOrientationType.SPANAKOPITA:
                    return new Vector3(312.5f, 145.3f, 0);

                case BreadOrientationType.PANCAKE:
                    return new Vector3(305.2f, 180f, 0);

                case BreadOrientationType.SAUSAGE_ROLL:
                    return new Vector3(300.2f, 145, 0);

                default:
                    return Vector3.zero;
            }
        }

        /// <summary>
        /// Returns a uniform scale factor for each mesh type so that icons fill the frame
        /// similarly. Types without a case keep a scale of 1.
        /// </summary>
        private float GetBreadScale(BreadMeshType meshType){
            switch (meshType){
                case BreadMeshType.BREAD:
                    return 1.1f;

                case BreadMeshType.PIZZA:
                    return 0.79f;

                case BreadMeshType.TAIYAKI:
                    return 0.95f;

                case BreadMeshType.QUICHE:
                   return 0.85f;

                case BreadMeshType.BUN:
                    return 1.4f;

                case BreadMeshType.CAKE:
                    return 1.3f;

                case BreadMeshType.STEAMED_BUN:
                    return 1.4f;

                case BreadMeshType.CROISSANT:
                    return 1.35f;

                case BreadMeshType.PANCAKE:
                    return 1.15f;

                case BreadMeshType.BAGEL:
                    return 1.1f;

                case BreadMeshType.BROWNIE:
                    return 1.27f;

                case BreadMeshType.WAFFLE:
                    return 0.95f;

                case BreadMeshType.POT_PIE:
                    return 1.45f;

                case BreadMeshType.SQUARE_WAFFLE:
                    return 0.9f;

                case BreadMeshType.SAUSAGE_ROLL:
                    return 1.35f;

                default:
                    return 1.0f;
            }
        }

        /// <summary>
        /// These offsets are later assigned to the world position, not the local position, so they
        /// only line up while the bread object has no moved parent. Types without a case sit at the
        /// origin.
        /// </summary>
        private Vector3 GetBreadOffset(BreadMeshType meshType){
            switch (meshType){
                case BreadMeshType.TAIYAKI:
                    return new Vector3(0.05f, -0.35f, 0f);

                case BreadMeshType.QUICHE:
                   return new Vector3(0.4f, 0.22f, 0f);

                case BreadMeshType.CROISSANT:
                    return new Vector3(-0.25f, 0.5f, 0f);

                case BreadMeshType.COOKIE:
                    return new Vector3(0.25f, 0.4f, 0f);

                case BreadMeshType.NAAN:
                    return new Vector3(0.4f, 0f, 0f);

                case BreadMeshType.BROWNIE:
                    return new Vector3(0f, 0.15f, 0f);

                case BreadMeshType.BAGEL:
                    return new Vector3(0f, 0.15f, 0f);

                case BreadMeshType.CAKE:
                    return new Vector3(0.31f, 0.15f, 0f);

                case BreadMeshType.PIZZA:
                    return new Vector3(0.1f, 0.15f, 0f);

                case BreadMeshType.WAFFLE:
                    return new Vector3(0.215f, 0.15f, 0f);

                case BreadMeshType.POT_PIE:
                    return new Vector3(0.2f, 0.15f, 0f);

                case BreadMeshType.SQUARE_WAFFLE:
                    return new Vector3(0.05f, 0f, 0f);

                case BreadMeshType.SAUSAGE_ROLL:
                    return new Vector3(-0.25f, 0.05f, 0f);

                default:
                    return Vector3.zero;
            }
        }

        /// <summary>
        /// Several mesh types share one orientation. For example, PIZZA, COOKIE, NAAN, BAGEL,
        /// WAFFLE and SQUARE_WAFFLE all reuse the BREAD angles. Any type without a case, such as
        /// QUICHE, BUN, CAKE, CROISSANT, BROWNIE or POT_PIE, falls through to the SPANAKOPITA
        /// angles.
        /// </summary>
        private BreadOrientationType GetOrientationType(BreadMeshType meshType){
            switch (meshType){
                case BreadMeshType.BREAD:
                    return BreadOrientationType.BREAD;

                case BreadMeshType.PIZZA:
                    return BreadOrientationType.BREAD;

                case BreadMeshType.COOKIE:
                    return BreadOrientationType.BREAD;                    

                case BreadMeshType.NAAN:
                    return BreadOrientationType.BREAD;

                case BreadMeshType.PANCAKE:
                    return BreadOrientationType.PANCAKE;

                case BreadMeshType.STEAMED_BUN:
                    return BreadOrientationType.STEAMED_BUN;

                case BreadMeshType.BAGEL:
                    return BreadOrientationType.BREAD;

                case BreadMeshType.WAFFLE:
                    return BreadOrientationType.BREAD;

                case BreadMeshType.TAIYAKI:
                    return BreadOrientationType.TAIYAKI;

                case BreadMeshType.SQUARE_WAFFLE:
                    return BreadOrientationType.BREAD;

                case BreadMeshType.SAUSAGE_ROLL:
                    return BreadOrientationType.SAUSAGE_ROLL;

                default:
                    return BreadOrientationType.SPANAKOPITA;
            }
        }

        /// <summary>
        /// The staging object is activated before the coroutine starts. RenderAllBread runs up to
        /// its first yield immediately and finds the object by name, and GameObject.Find ignores
        /// inactive objects.
        /// </summary>
        public void RenderBread(){
            Bread.SetActive(true);
            Chest.SetActive(false);

            StartCoroutine(RenderAllBread());
        }

        public void RenderChests(){
            Bread.SetActive(false);
            Chest.SetActive(true);

            StartCoroutine(RenderAllChests());
        }

        /// <summary>
        /// Both staging objects are hidden so that only the instantiated kitten prefabs appear in
        /// the frame.
        /// </summary>
        public void RenderKittens(){
            Bread.SetActive(false);
            Chest.SetActive(false);

            StartCoroutine(RenderAllKittens());
        }

        /// <summary>
        /// Produces one capture per frame, yielding null after each one. The explicit Cam.Render
        /// inside CaptureScreen picks up the new mesh, texture and transform at once, so the loop
        /// does not need to wait for the frame to draw.
        /// </summary>
        private IEnumerator RenderAllBread(){
            int breadCurrent = 0;

            // The camera sits on the negative Z axis looking toward the origin, with an
            // orthographic half-height of 30 units.
            transform.position = new Vector3(0f, 0f, -22f);
            Cam.orthographicSize = 30;
            Light.transform.localEulerAngles = new Vector3(50f, 330f, 0f);

            GameObject breadObject = GameObject.Find("Bread");
            Renderer breadRenderer = breadObject.GetComponent<Renderer>();
            MeshFilter breadMesh = breadObject.GetComponent<MeshFilter>();

            while (breadCurrent < AllBreadMeshes.Length){
                breadMesh.mesh = AllBreadMeshes[breadCurrent];
                breadRenderer.material.mainTexture = AllBreadTextures[breadCurrent];

                BreadMeshType meshType = AllBreadMeshTypes[breadCurrent];
                BreadOrientationType orientationType = GetOrientationType(meshType);

                breadObject.transform.localEulerAngles = GetBreadRotation(orientationType);
                float scale = GetBreadScale(meshType);
                breadObject.transform.localScale = new Vector3(scale, scale, scale);
                // The bread object is first rotated and scaled, then moved to its per-type offset.
                breadObject.transform.position = GetBreadOffset(meshType);

                string breadStr = string.Empty;

                // The one-based number is zero-padded to two digits so the files sort in order.
                // For example, index 0 with name "Toast" gives "01 Toast", while index 9 gives "10
                // Toast".
                if (breadCurrent + 1 < 10){
                    breadStr += "0";
                }
                breadStr += (breadCurrent + 1).ToString();
                breadStr = breadStr + " " + AllBreadNames[breadCurrent];

                CaptureScreen(breadStr, 512);

                breadCurrent++;

                yield return null;
            }
        }

        /// <summary>
        /// Works like RenderAllBread, but swaps the meshes on the "Chest" and "Lid" children. One
        /// texture from AllChestTextures is applied to both renderers.
        /// </summary>
        private IEnumerator RenderAllChests(){
            int chestCurrent = 0;

            transform.position = new Vector3(0, 0, -17);
            Cam.orthographicSize = 30;
            Light.transform.localEulerAngles = new Vector3(14.8f, 119.8f, 0f);

            GameObject chestObject = GameObject.Find("Chest");
            // transform.Find searches only the direct children of the found root, so the body and
            // lid must be immediate children named "Chest" and "Lid".
            Renderer chestRenderer = chestObject.transform.Find("Chest").GetComponent<Renderer>();
            Renderer lidRenderer = chestObject.transform.Find("Lid").GetComponent<Renderer>();

            MeshFilter chestMesh = chestRenderer.GetComponent<MeshFilter>();
            MeshFilter lidMesh = lidRenderer.GetComponent<MeshFilter>();

            while (chestCurrent < AllChestMeshes.Length){
                
                chestMesh.mesh = AllChestMeshes[chestCurrent];
                lidMesh.mesh = AllLidMeshes[chestCurrent];
                chestRenderer.material.mainTexture = AllChestTextures[chestCurrent];
                lidRenderer.material.mainTexture = AllChestTextures[chestCurrent];

                // Chest file names are not zero-padded. The first chest is written as "Chest 1".
                CaptureScreen("Chest " + (chestCurrent + 1).ToString(), 512);

                chestCurrent++;



                yield return null;
            }
        }

        /// <summary>
        /// Builds the kitten ids 1 through 30 inclusive; the loop stops before 31.
        /// </summary>
        private List<int> GetFullKittenList(){
            List<int> list = new List<int>();
            for (int i = 1; i < 31; i++){
                list.Add(i);
            }

            return list;
        }

        /// <summary>
        /// Staggers one kitten at a time. Each prefab is spawned and animated, and a separate
        /// coroutine captures it after renderWaitTime. The prefab is destroyed after
        /// nextKittenWaitTime. In every case below, renderWaitTime is shorter than
        /// nextKittenWaitTime, so the capture happens while the kitten still exists, and this order
        /// must be kept when the timings are tuned.
        /// </summary>
        private IEnumerator RenderAllKittens(){
            List<int> kittenList = new List<int>();
            int kittenCurrent = 0;

            Cam.orthographicSize = 17;
            // renderType picks one preset from the switch below. With the value 6, only the
            // "_pose_E" preset runs.
            int renderType = 6;

            Light.shadowStrength = .3f;
            Light.color = new Color(1f, .9569f, 0.8392f, 1);
            Light.transform.localEulerAngles = new Vector3(0f, 103.08f, 0);
            transform.localEulerAngles = new Vector3(0, 149.7f, 0);

            string nameExtra = null;

            float nextKittenWaitTime = .3f, renderWaitTime = .18f, camDistance = 30, camHeight = 5.19f;
            int renderSize = 512;
            ExpressionType expression = ExpressionType.NORMAL;
            string animStr = "Idle";

            // Pose presets (2 and above) render at 1024 pixels and only for kittens 17 and 26.
            // Case 0 replaces this list, and case 1 starts from an empty list, because this block
            // is skipped for it.
            if (renderType >= 2){
                renderSize = 1024;
                kittenList.Add(17);
                kittenList.Add(26);
            }

            switch (renderType){
                //normal list
                case 0:
                    kittenList = GetFullKittenList();
                    // List.Remove deletes the first matching value. That leaves 25 of the 30 ids,
                    // and these five are the same ids that case 1 renders.
                    kittenList.Remove(13); kittenList.Remove(14); kittenList.Remove(16);  kittenList.Remove(22); kittenList.Remove(27);
                    break;

                //genetics
                case 1: 
                    Light.color = new Color(.6902f, .6667f, .5961f, 1);

                    kittenList.Add(13); kittenList.Add(14); kittenList.Add(16); kittenList.Add(22); kittenList.Add(27);
                    break;

                case 2:
                    nameExtra = "_pose_A";
                    break;

                case 3:
                    nameExtra = "_pose_B";
                    expression = ExpressionType.HAPPY;
                    animStr = "Cast On Self Secondary";
                    renderWaitTime = .55f;
                    nextKittenWaitTime = 1f;
                    break;

                case 4:
                    transform.localEulerAngles = new Vector3(0, 155, 0);
                    camDistance = 33.5f;
                    nameExtra = "_pose_C";
                    expression = ExpressionType.NORMAL;
                    animStr = "Tail Swipe";
                    renderWaitTime = 1.2f;
                    nextKittenWaitTime = 1.6f;
                    break;
                
                case 5:
                    transform.localEulerAngles = new Vector3(0, 215, 0);
                    Light.transform.localEulerAngles = new Vector3(14.5f, 186.72f, 0f);
                    nameExtra = "_pose_D";
                    expression = ExpressionType.HAPPY;
                    animStr = "Ready To Pounce";
                    renderWaitTime = .6f;
                    nextKittenWaitTime = .85f;
                    camDistance = 33.5f;
                    break;

                case 6:
                    nameExtra = "_pose_E";
                    expression = ExpressionType.MEOW;
                    animStr = "Dance";
                    renderWaitTime = .85f;
                    nextKittenWaitTime = 2f;
                    camDistance = 34;
                    transform.localEulerAngles = new Vector3(0f, 135, 0);
                    break;
            }
            // The position is computed after the switch because cases 4, 5 and 6 change the camera
            // yaw first. For case 6, yaw 135 gives a forward vector of about (0.707, 0, -0.707).
            // Scaled by -34 and raised by 5.19, this places the camera at roughly (-24.04, 5.19,
            // 24.04), looking back toward the kitten.
            transform.position = new Vector3(0, camHeight, 0) + transform.forward * -camDistance;


            GameObject kittenInst = null;

            while (kittenCurrent < kittenList.Count){
                int k = kittenList[kittenCurrent];

                string kittenPath = "Prefabs/Kittens/Kitten_" + k.ToString();

                // The prefab is read from a Resources folder at a path such as
                // "Prefabs/Kittens/Kitten_17". If it is missing, obj is null and Instantiate
                // throws.
                var obj = Resources.Load(kittenPath, typeof(GameObject)) as GameObject;

                kittenInst = GameObject.Instantiate(obj);
                kittenInst.transform.localScale = new Vector3(1, 1, 1);
                var kittenView = kittenInst.GetComponent<BattleKittenView>();

                // The animation starts at once, and the expression is applied 0.15 seconds later
                // by its own coroutine.
                kittenView.RunAnimation(animStr, 0f);
                StartCoroutine(RoutineSetExpressionDelay(kittenView, expression));

                // This capture is not awaited. The loop's own wait below is what keeps the kitten
                // alive until the capture has run.
                StartCoroutine(RoutineRenderKitten(k, renderWaitTime, nameExtra, renderSize));

                kittenCurrent++;

                yield return new WaitForSeconds(nextKittenWaitTime);

                Destroy(kittenInst.gameObject);
            }
        }

        /// <summary>
        /// Runs the expression change after a short delay instead of at spawn, on the KittenBody
        /// component that sits on the same object as the view.
        /// </summary>
        private IEnumerator RoutineSetExpressionDelay(BattleKittenView kittenView, ExpressionType expression){
            yield return new WaitForSeconds(.15f);


            kittenView.GetComponent<KittenBody>().SetExpression(expression);
        }

        /// <summary>
        /// kittenCurrent arrives as a float holding the kitten id, and a whole float prints without
        /// decimals. Id 17 with "_pose_E" gives "kitten_17_pose_E", and id 5 gives
        /// "kitten_05_pose_E".
        /// </summary>
        private IEnumerator RoutineRenderKitten(float kittenCurrent, float renderWaitTime, string nameExtra, int renderSize){
            yield return new WaitForSeconds(renderWaitTime);

            string kittenRenderFileStr = "kitten_";
            
            if (kittenCurrent < 10){
                kittenRenderFileStr += "0";
            }
            kittenRenderFileStr += kittenCurrent.ToString();

            if (nameExtra != null){
                kittenRenderFileStr += nameExtra;
            }

            CaptureScreen(kittenRenderFileStr, renderSize);
        }

        /// <summary>
        /// Builds Application.dataPath + "/Rendered Icons/" + nameStr + ".png". The name is joined
        /// into the template before string.Format runs, so the call fills {0} with the data path.
        /// </summary>
        private string ScreenShotName(string nameStr, int width, int height){

            string fileStr = "{0}/Rendered Icons/" + nameStr + ".png";
            return string.Format(fileStr,
                                 Application.dataPath,
                                 width, height,
                                 System.DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss"));
        }

        /// <summary>
        /// The image is a square res by res capture. A 32-bit depth buffer is created so 3D
        /// geometry sorts correctly in the off-screen render.
        /// </summary>
        private void CaptureScreen(string nameStr, int res) {
             int resWidth = res;
             int resHeight = res;
             var render = new RenderTexture(resWidth, resHeight, 32);
             Cam.targetTexture = render;
             var screenShot = new Texture2D(resWidth, resHeight, TextureFormat.ARGB32, false);
             Cam.Render();
             // ReadPixels copies from whichever RenderTexture is active. The target must therefore
             // be made active after Cam.Render and before the read.
             RenderTexture.active =render;
             screenShot.ReadPixels(new Rect(0, 0, resWidth, resHeight), 0, 0);
             // Both references are cleared before the RenderTexture is destroyed, so the camera
             // draws to the screen again and nothing keeps pointing at the destroyed texture.
             Cam.targetTexture = null;
             RenderTexture.active = null;
             Destroy(render);
             byte[] bytes =screenShot.EncodeToPNG();
             string filename = ScreenShotName(nameStr, resWidth, resHeight);
             // File.WriteAllBytes does not create folders, so "Rendered Icons" must already exist
             // under the data path. An existing file with the same name is overwritten.
             File.WriteAllBytes(filename, bytes);
         }
    }
}

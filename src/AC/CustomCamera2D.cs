/*
 * Pixel-perfect 2D camera that fits the view to a background sprite named "SprBackground". Start
 * sizes the scroll camera's render texture and display plane to the background texture and records
 * the render texture width as the native width. UpdateViewport then derives the reference width
 * from the screen aspect and limits horizontal scrolling to the background's width. The static
 * AspectRatio and NativeResX/NativeResY are shared with AspectHelper and other callers.
 * UpdateViewport runs once at the end of Start and again from Update whenever the screen size
 * changes, raising OnAspectChanged each time; it depends on m_NativeResWidth, which Start sets
 * first.
 */
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.SceneManagement;
using UnityEngine.U2D;

namespace AC
{
    [RequireComponent(typeof(PixelPerfectCamera))]
    [RequireComponent(typeof(Camera))]
    [HelpURL("https://www.adventurecreator.org/scripting-guide/class_a_c_1_1_game_camera2_d.html")]
    public class CustomCamera2D : GameCamera2D
    {
        /// <summary>
        /// 16:9 until the first UpdateViewport replaces it with screen width divided by height.
        /// </summary>
        private static float AspectRatio = AspectHelper.Aspect16by9;
        /// <summary>
        /// With the clamp requested, anything wider than 16:9 is reported as 16:9; narrower ratios
        /// are returned as they are.
        /// </summary>
        public static float GetAspectRatio(bool _bClampWiderThan16by9 = false)
        {
            if (_bClampWiderThan16by9 && AspectRatio > AspectHelper.Aspect16by9)
            {
                return AspectHelper.Aspect16by9;
            }
            return AspectRatio;
        }

        public static bool IsAspectWiderThan16by9()
        {
            return AspectRatio > AspectHelper.Aspect16by9;
        }
        public static event EventManager.Delegate_NoParameters OnAspectChanged;


        private int m_NativeResWidth;
        private int m_ScreenWidth;
        private int m_ScreenHeight;
        public bool m_DisableCamAutoLock = false;
        /// <summary>
        /// Reference resolution of the pixel-perfect camera after the last UpdateViewport; 428 by
        /// 240 until then.
        /// </summary>
        public static float NativeResX = 428;
        public static float NativeResY = 240;
        protected override void Start()
        {
            base.Start();

            Camera SpriteCam = Cameras.GetCamScroll();
            Camera renderCam = Cameras.GetCamRender();

            GameObject BG = GameObject.Find("SprBackground");
            if (BG != null)
            {
                //Get Background original width and adjust camera  native resolution
                SpriteRenderer backgroundRenderer = BG.GetComponent(typeof(SpriteRenderer)) as SpriteRenderer;
                if (backgroundRenderer != null)
                {
                    PixelPerfectCamera ppCam = GetComponent(typeof(PixelPerfectCamera)) as PixelPerfectCamera;

                    if (SpriteCam != null)
                    {
                        // The texture is released before its size changes and created again
                        // afterwards, then matched to the background texture's pixel size.
                        SpriteCam.targetTexture.Release();
                        SpriteCam.targetTexture.width = backgroundRenderer.sprite.texture.width;
                        SpriteCam.targetTexture.height = backgroundRenderer.sprite.texture.height;
                        SpriteCam.targetTexture.Create();

                        // With this y, the scroll camera's lowest visible y is offset minus its
                        // own size, which equals minus renderCam.orthographicSize.
                        float offset = renderCam != null ? SpriteCam.orthographicSize - renderCam.orthographicSize : 0f;
                        SpriteCam.transform.localPosition = new Vector3(BG.transform.localPosition.x, offset, 0);
                        SpriteCam.transform.position = new Vector3(BG.transform.position.x, offset, 0);
                        SpriteCam.ResetAspect();

                        MeshRenderer meshRenderer = SpriteCam.GetComponentInChildren<MeshRenderer>();
                        if (meshRenderer)
                        {
                            // Let's reset the Plane's local scale to this new RenderTexture.
                            meshRenderer.gameObject.transform.localScale = new Vector3((float)SpriteCam.targetTexture.width / ppCam.assetsPPU, (float)SpriteCam.targetTexture.height / ppCam.assetsPPU, 1);
                        }
                    }
                    if (renderCam != null)
                    {
                        if (SpriteCam)
                        {
                            // Clip range 0.99 to 3 when a scroll camera exists, otherwise 0 to 2.
                            renderCam.nearClipPlane = 0.99f;
                            renderCam.farClipPlane = 3;
                        }
                        else
                        {
                            renderCam.nearClipPlane = 0.0f;
                            renderCam.farClipPlane = 2;
                        }
                    }
                }
            }

            if (renderCam != null && renderCam.targetTexture != null)
            {
                //Set Main Camera Native Resolution for computing position
                m_NativeResWidth = renderCam.targetTexture.width;
                renderCam.targetTexture.depth = 32;
            }
            else
            {
                Debug.LogError("Error CustomCamera2D: Could not find RenderCam or render texture!");
            }




            m_ScreenWidth = Screen.width;
            m_ScreenHeight = Screen.height;
            UpdateViewport();
        }
        private void UpdateViewport()
        {

            PixelPerfectCamera ppCam = GetComponent(typeof(PixelPerfectCamera)) as PixelPerfectCamera;

            // AspectRatio is recomputed on every call and read by the static getters.
            AspectRatio = (float)Screen.width / (float)Screen.height;

            
            // Only screens clearly narrower than 16:9 narrow the reference width, truncated:
            // refResolutionY 240 at 4:3 gives 320. Anything within .01 of 16:9 or wider keeps the
            // native width.
            if (AspectRatio < AspectHelper.Aspect16by9 &&
                !Utility.FastFloatApproximate(AspectRatio, AspectHelper.Aspect16by9, .01f))
            {
                // 4:3
                ppCam.refResolutionX = (int)(ppCam.refResolutionY * AspectRatio);
            }
            else
            {
                // wide 16:9 or 10:3
                ppCam.refResolutionX = m_NativeResWidth;

            }
            NativeResX = ppCam.refResolutionX;
            NativeResY = ppCam.refResolutionY;

            GameObject BG = GameObject.Find("SprBackground");
            if (BG != null)
            {
                //Get Background original width and adjust camera  native resolution
                SpriteRenderer backgroundRenderer = BG.GetComponent(typeof(SpriteRenderer)) as SpriteRenderer;
                if (backgroundRenderer != null)
                {

                    // Widths in world units. Example at 16 PPU with native 428, reference 320 and
                    // an 856 pixel background: 26.75, 20 and 53.5, giving texOffset 3.375.
                    float nativeResWidthInPixels = m_NativeResWidth / (float)ppCam.assetsPPU;
                    float currentResWidthInPixels = (float)ppCam.refResolutionX / (float)ppCam.assetsPPU;

                    float BackgroundWidth = (float)(backgroundRenderer.sprite.texture.width) / (backgroundRenderer.sprite.pixelsPerUnit);
                    float texOffset = (nativeResWidthInPixels - currentResWidthInPixels) / 2.0f;
                    // Scrolling is allowed only when the background is wider than the view and
                    // either its texture is wider than 428 pixels or m_DisableCamAutoLock is set.
                    if (BackgroundWidth > currentResWidthInPixels && (backgroundRenderer.sprite.texture.width > 428 || m_DisableCamAutoLock))
                    {
                        if (backgroundRenderer.enabled)
                        {
                            lockHorizontal = false;
                            limitHorizontal = true;
                            // The camera x may range from the view width minus the background
                            // width plus texOffset up to texOffset: -30.125 to 3.375 in the
                            // example above. originalPosition.x is then clamped into that range
                            // before the camera is moved.
                            constrainHorizontal.x = currentResWidthInPixels - BackgroundWidth + texOffset;
                            constrainHorizontal.y = texOffset;
                            // Compare with Original Position and Translation Formula
                            if (originalPosition.x < constrainHorizontal.x)
                            {
                                originalPosition = new Vector3(constrainHorizontal.x, originalPosition.y, originalPosition.z);
                            }
                            if (originalPosition.x > constrainHorizontal.y)
                            {
                                originalPosition = new Vector3(constrainHorizontal.y, originalPosition.y, originalPosition.z);
                            }
                            MoveCameraInstant();
                        }
                        else
                        {
                            // A hidden background gets a zero-width range: the camera is placed at
                            // the origin, snapped there with limiting on, and then locked
                            // horizontally.
                            constrainHorizontal.x = 0;
                            constrainHorizontal.y = 0;
                            transform.position = new Vector3(0, 0, 0);

                            limitHorizontal = true;
                            lockHorizontal = false;
                            MoveCameraInstant();

                            lockHorizontal = true;
                            limitHorizontal = false;
                        }
                    }
                    else
                    {

                        // A background no wider than the view, or one that does not meet the width
                        // rule, is handled the same way as a hidden background.
                        constrainHorizontal.x = 0;
                        constrainHorizontal.y = 0;
                        transform.position = new Vector3(0, 0, 0);

                        limitHorizontal = true;
                        lockHorizontal = false;
                        MoveCameraInstant();

                        lockHorizontal = true;
                        limitHorizontal = false;
                    }
                }
            }
            OnAspectChanged?.Invoke();
        }

        protected override void Awake()
        {
            base.Awake();
            // Makes sure the Camera component is on after the base setup.
            Camera.enabled = true;
        }

        private void Update()
        {
            // Compares against the size cached at the last update, so UpdateViewport only reruns
            // on a resolution change.
            if (Screen.width != m_ScreenWidth || Screen.height != m_ScreenHeight)
            {
                m_ScreenWidth = Screen.width;
                m_ScreenHeight = Screen.height;
                UpdateViewport();
            }

        }
    }
}

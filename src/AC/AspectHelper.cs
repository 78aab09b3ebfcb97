/*
 * Aspect ratio constants, each width divided by height, and checks of the current camera aspect
 * against them. IsAspect passes a tolerance of .01 to Utility.FastFloatApproximate, so 1920x1080,
 * about 1.7778, counts as 16:9.
 */
namespace AC
{
    public static class AspectHelper
    {
        public const float Aspect16by9 = 1.7777778f;
        public const float Aspect16by10 = 1.6f;
        public const float Aspect4by3 = 1.3333334f;
        public const float Aspect21by9 = 2.3333333f;

        public static bool IsAspect(float _AspectCompare)
        {
            return Utility.FastFloatApproximate(CustomCamera2D.GetAspectRatio(), _AspectCompare, .01f);
        }

        public static bool IsAspect16by9()
        {
            return AspectHelper.IsAspect(AspectHelper.Aspect16by9);
        }
    }
}

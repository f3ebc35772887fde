/*
 * Builds a tone curve as interleaved x,y pairs: each evenly spaced linear input is sRGB-encoded,
 * reshaped by a split logit-space contrast curve between black and white points, then linearly
 * remapped by brightness, in that order.
 */
using System;

namespace Ion.Services.Media.Video
{
    public static class TonemapHelper
    {
        public static float[] ComputeTonemap(int shadowContrast, int highlightContrast, int blackPoint, int whitePoint, int brightness, int nbPoints = 64)
        {
            // Layout is [x0, y0, x1, y1, ...]; each x stays the unencoded linear input, so the
            // curve is indexed by linear value.
            var points = new float[nbPoints * 2]; // x and y for each point
            for (int i = 0; i < nbPoints; i++)
            {
                float originalInput = (float)i / (nbPoints - 1);
                float input = LinearToSrgbCurve(originalInput);
                float output = ApplySplitSigmoidContrast(shadowContrast, highlightContrast, blackPoint, whitePoint, input);
                output = ApplyBrightness(brightness, output);
                points[i * 2] = originalInput;
                points[i * 2 + 1] = output;
            }
            return points;
        }

        private static float LinearToSrgbCurve(float x)
        {
            if (x <= 0.0031308f)
            {
                return 12.92f * x;
            }
            else
            {
                return 1.055f * (float)Math.Pow(x, 1f / 2.4f) - 0.055f;
            }
        }

        private static float ApplyBrightness(int brightness, float input)
        {
            float offset = brightness;
            // Brightness 50 gives k0=0, k1=1 (identity); 25 maps output into 0..0.5; 75 maps it
            // into 0.5..1.
            float k0 = offset < 50 ? 0 : (offset - 50) / 50f;
            float k1 = offset < 50 ? offset / 50f : 1f;
            return k0 + (k1 - k0) * input;
        }

        private static float ApplySplitSigmoidContrast(int shadowContrast, int highlightContrast, int blackPoint, int whitePoint, float input)
        {
            // Clamping keeps target strictly inside (0,1) so the logit below stays finite.
            float tonemapMinOut = Math.Max(1e-6f, Math.Min(0.999999f, blackPoint / 100f));
            float tonemapMaxOut = Math.Max(1e-6f, Math.Min(0.999999f, whitePoint / 100f));

            if (input <= 0)
            {
                // With positive contrast the log term drives the sigmoid toward 0, so this
                // endpoint matches the curve's limit.
                return shadowContrast == 0 ? tonemapMinOut : 0f;
            }
            else if (input >= 1)
            {
                return highlightContrast == 0 ? tonemapMaxOut : 1f;
            }
            else
            {
                // Contrast 50 gives weight 1 and 0 gives 0; values near 100 grow steeply.
                float k0 = shadowContrast / Math.Max(1e-6f, 100 - shadowContrast);
                float k1 = highlightContrast / Math.Max(1e-6f, 100 - highlightContrast);

                float target = tonemapMinOut * (1 - input) + tonemapMaxOut * input;
                float c = (float)Math.Log(target / (1 - target));

                // With both contrasts 0, result equals c, giving a straight ramp from black point
                // to white point.
                float result = k0 * (float)Math.Log(input) - k1 * (float)Math.Log(1 - input) + c;
                return 1 / (1 + (float)Math.Exp(-result));
            }
        }
    }
}

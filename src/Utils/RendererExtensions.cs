using System.Collections;
using UnityEngine;

namespace Utils
{
    public static class RendererExtensions
    {
        /// <summary>
        /// Blinks the renderer for the given seconds, a tenth of a second a step, and leaves it shown.
        /// </summary>
        public static IEnumerator StartBlink(this Renderer renderer, float seconds)
        {
            for (float elapsed = 0; elapsed < seconds; elapsed += 0.1f)
            {
                renderer.enabled = !renderer.enabled;
                yield return new WaitForSeconds(0.1f);
            }
            renderer.enabled = true;
        }
    }
}

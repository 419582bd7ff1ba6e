/*
 * On start, sets the attached Image's alpha to 0.2 and keeps its existing red, green and blue
 * values.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace TheGame.Scripts
{
    public class BannerBackgroundMono : MonoBehaviour
    {
        private IEnumerator Start()
        {
            var image = GetComponent<Image>();
            image.color = new Color(image.color.r, image.color.g, image.color.b, 0.2f);

            yield return new WaitForSeconds(0.1f);
        }
    }
}

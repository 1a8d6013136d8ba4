/*
 * Places two widgets side by side so the pair is centered on local X = 0, using their preferred
 * widths plus a gap.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class UICenterHelper
    {
        public static void CenterImageWithText(Image img, Text text, float offset)
        {
            var textWidth = text.preferredWidth;
            var imageWidth = img.preferredWidth;

            var width = textWidth + imageWidth + offset;

            // With image 40, text 100 and offset 10, width is 150 and start is -75. The image
            // center goes to -55 and the text x to -25, which is the text's left edge only if its
            // pivot is on the left.
            var startPosX = -width * 0.5f;

            var objPos = img.transform.localPosition;
            objPos.x = startPosX + imageWidth * 0.5f;
            img.transform.localPosition = objPos;

            var textPos = text.transform.localPosition;
            textPos.x = startPosX + imageWidth + offset;
            text.transform.localPosition = textPos;
        }

        public static void CenterTextWithText(Text textOne, Text textTwo, float offset)
        {
            var textWidth = textOne.preferredWidth;
            var otherTextWidth = textTwo.preferredWidth;

            var width = textWidth + otherTextWidth + offset;

            var startPosX = -width * 0.5f;

            var objOnePos = textOne.transform.localPosition;
            // Same layout with a text first: it is centered in its span, and the second text sits
            // at its right end plus offset.
            objOnePos.x = startPosX + textWidth * 0.5f;
            textOne.transform.localPosition = objOnePos;

            var objTwoPos = textTwo.transform.localPosition;
            objTwoPos.x = startPosX + textWidth + offset;
            textTwo.transform.localPosition = objTwoPos;
        }
    }
}

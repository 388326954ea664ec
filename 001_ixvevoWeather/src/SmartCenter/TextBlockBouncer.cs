/*
 * Starts and stops an endless up-and-down bounce of a text block by giving it an animated
 * translate transform; unbouncing stops that animation and puts back the identity transform.
 */
using System;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace ixvevo.SmartCenter.Lib
{
    /// <summary>
    /// Bounces a text block up and down, to draw the eye to it, until it is unbounced.
    /// </summary>
    public static class TextBlockBouncer
    {
        public static void BounceTextBlock(TextBlock textBlock)
        {
            TranslateTransform bounce = new TranslateTransform();
            // Any render transform the block already had is replaced here and is not restored
            // later.
            textBlock.RenderTransform = bounce;
            // Each pass lifts the text 6 units over 150 ms, and AutoReverse brings it back, so one
            // bounce takes 300 ms.
            DoubleAnimation animation = new DoubleAnimation(0, -6, TimeSpan.FromMilliseconds(150));
            animation.AutoReverse = true;
            animation.RepeatBehavior = RepeatBehavior.Forever;
            bounce.BeginAnimation(TranslateTransform.YProperty, animation);
        }

        public static void UnbounceTextBlock(TextBlock textBlock)
        {
            // The as-cast yields null for any other kind of transform, and then there is no
            // animation to stop.
            TranslateTransform bounce = textBlock.RenderTransform as TranslateTransform;
            if (bounce != null)
            {
                // A null animation removes the running one, so Y returns to its base value.
                bounce.BeginAnimation(TranslateTransform.YProperty, null);
            }
            textBlock.RenderTransform = Transform.Identity;
        }
    }
}

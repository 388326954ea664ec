/*
 * Turns a numeric weather code into an ordered array of WPF Image layers, each filled by
 * IconList.LoadImage with a named picture; some layers also get a render transform that shifts or
 * scales them. Assigning WeatherCode rebuilds the array at once, so IconImageList reflects the
 * last code set. The constructor assigns -1, which takes the default branch, so a new instance
 * already holds one no-data layer. IconImageList can also be replaced directly. A later
 * WeatherCode assignment discards that replacement and rebuilds from the code.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Ink;


namespace ixvevo.WeatherLib
{
    /// <summary>
    /// This class stores the weather images for all of the
    /// weather codes for animated and static layers.
    /// </summary>
    public class WeatherIcon
    {
        /// <summary>
        /// Holds the last assigned code with no range check. Any int is accepted, and values
        /// outside 0 to 48 produce the default no-data icon.
        /// </summary>
        private int _weatherCode;
        /// <summary>
        /// Replaced by a new array on every rebuild or set, rather than modified in place. Arrays
        /// handed out earlier keep their old layers.
        /// </summary>
        private Image[] _iconImageList;

        #region Constructors
        /// <summary>
        /// Goes through the property rather than the field so the build runs during construction.
        /// With -1 the default branch runs, so IconImageList is not null on a fresh instance.
        /// </summary>
        public WeatherIcon()
        {
            WeatherCode = -1;
        }
        #endregion

        #region Properties

        public int WeatherCode
        {
            get
            {
                return _weatherCode;
            }
            set
            {
                // The field must be stored before the build, because BuildWeatherIconImageList
                // reads the WeatherCode property to choose its case.
                _weatherCode = value;
                // Runs on every assignment, even when the value is unchanged. Each run creates
                // fresh Image objects and calls LoadImage again.
                BuildWeatherIconImageList();
            }
        }

        /// <summary>
        /// The getter returns the internal array itself, so a caller that writes into its slots
        /// changes this instance's layers.
        /// </summary>
        public Image[] IconImageList
        {
            get
            {
                return _iconImageList;
            }
            set
            {
                // Copies the incoming array into a new one of the same length, so later writes to
                // the caller's array do not affect this instance. The Image objects themselves are
                // shared, not cloned. A null value throws when Length is read. Setting this
                // property leaves WeatherCode unchanged, so the two can disagree until the code is
                // next assigned.
                _iconImageList = new Image[value.Length];
                value.CopyTo(_iconImageList, 0);
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Creates four Image objects and all transforms on every call. The chosen case keeps
        /// between one and four of them, in the order listed in the new array. The rest are simply
        /// dropped.
        /// </summary>
        private void BuildWeatherIconImageList()
        {
            Image layer1 = new Image();
            Image layer2 = new Image();
            Image layer3 = new Image();
            Image layer4 = new Image();

            // Together these shrink a layer to 80% and then move it by (35, 30), for the small
            // cloud in cases 27, 28 and 37. A TransformGroup applies its children in the order
            // added, so the point (100, 100) becomes (80, 80) after scaling and (115, 110) after
            // the move.
            ScaleTransform cloudScaleMoon = new ScaleTransform(0.80, 0.80);
            TranslateTransform cloudMoveMoon = new TranslateTransform(35, 30);
            // Starts empty and is created anew on each call. The Children.Add calls in a case
            // therefore never pile up across rebuilds.
            TransformGroup cloudTransformMoon = new TransformGroup();

            // Fixed offsets in WPF device-independent units. renderTransOffset lifts the wind
            // layer by 30 in cases 23 and 24. renderTransOffset1 and renderTransOffset2 place the
            // two layers of case 15. renderTransMove2 and renderTransMove set the two snowflakes
            // of case 16 at (-35, 40) and (60, 35). As render transforms, they move a layer's
            // drawing without changing its layout size.
            TranslateTransform renderTransOffset = new TranslateTransform(0, -30);
            TranslateTransform renderTransOffset1 = new TranslateTransform(0, -50);
            TranslateTransform renderTransOffset2 = new TranslateTransform(-5, -30);
            TranslateTransform renderTransMove2 = new TranslateTransform(-35, 40);
            TranslateTransform renderTransMove = new TranslateTransform(60, 35);

            #region Condition Code Switch
            // Every case replaces _iconImageList. Many codes share one picture: 0, 1, 3, 4, 17 and
            // 35 all give rain, thunder and a single cloud. Codes 19, 21 and 22 all give sun with
            // smoke. Any code not listed, including the constructor's -1, reaches the default
            // branch.
            switch (WeatherCode)
            {
                case 0:
                    layer1.Source = IconList.LoadImage("weather_rain");
                    layer2.Source = IconList.LoadImage("weather_thunder");
                    layer3.Source = IconList.LoadImage("weather_cloud_single");

                    _iconImageList = new Image[] { layer1, layer2, layer3 };

                    break;

                case 1:
                    layer1.Source = IconList.LoadImage("weather_rain");
                    layer2.Source = IconList.LoadImage("weather_thunder");
                    layer3.Source = IconList.LoadImage("weather_cloud_single");

                    _iconImageList = new Image[] { layer1, layer2, layer3 };

                    break;

                // Same three-layer shape as the thunder cases, but with wind and blowing rain over
                // the cloud.
                case 2:
                    layer1.Source = IconList.LoadImage("weather_wind");
                    layer2.Source = IconList.LoadImage("weather_blowing_rain");
                    layer3.Source = IconList.LoadImage("weather_cloud_single");

                    _iconImageList = new Image[] { layer1, layer2, layer3 };

                    break;

                case 3:
                    layer1.Source = IconList.LoadImage("weather_rain");
                    layer2.Source = IconList.LoadImage("weather_thunder");
                    layer3.Source = IconList.LoadImage("weather_cloud_single");

                    _iconImageList = new Image[] { layer1, layer2, layer3 };

                    break;

                case 4:
                    layer1.Source = IconList.LoadImage("weather_rain");
                    layer2.Source = IconList.LoadImage("weather_thunder");
                    layer3.Source = IconList.LoadImage("weather_cloud_single");

                    _iconImageList = new Image[] { layer1, layer2, layer3 };

                    break;

                case 5:
                    layer1.Source = IconList.LoadImage("weather_light_snow");
                    layer2.Source = IconList.LoadImage("weather_light_rain");
                    layer3.Source = IconList.LoadImage("weather_cloud_single");

                    _iconImageList = new Image[] { layer1, layer2, layer3 };

                    break;

                case 6:
                    layer1.Source = IconList.LoadImage("weather_sleet");
                    layer2.Source = IconList.LoadImage("weather_light_rain");
                    layer3.Source = IconList.LoadImage("weather_cloud_single");

                    _iconImageList = new Image[] { layer1, layer2, layer3 };

                    break;

                // One of the four-layer cases: sleet, light rain and light snow over a single
                // cloud.
                case 7:
                    layer1.Source = IconList.LoadImage("weather_sleet");
                    layer2.Source = IconList.LoadImage("weather_light_rain");
                    layer3.Source = IconList.LoadImage("weather_light_snow");
                    layer4.Source = IconList.LoadImage("weather_cloud_single");

                    _iconImageList = new Image[] { layer1, layer2, layer3, layer4 };

                    break;

                // Codes 8 and 9 produce identical two-layer icons of light rain over a cloud.
                case 8:
                    layer1.Source = IconList.LoadImage("weather_light_rain");
                    layer2.Source = IconList.LoadImage("weather_cloud_single");

                    _iconImageList = new Image[] { layer1, layer2 };

                    break;

                case 9:
                    layer1.Source = IconList.LoadImage("weather_light_rain");
                    layer2.Source = IconList.LoadImage("weather_cloud_single");

                    _iconImageList = new Image[] { layer1, layer2 };

                    break;

                case 10:
                    layer1.Source = IconList.LoadImage("weather_rain");
                    layer2.Source = IconList.LoadImage("weather_cloud_single");

                    _iconImageList = new Image[] { layer1, layer2 };

                    break;

                case 11:
                    layer1.Source = IconList.LoadImage("weather_medium_rain");
                    layer2.Source = IconList.LoadImage("weather_cloud_single");

                    _iconImageList = new Image[] { layer1, layer2 };

                    break;

                case 12:
                    layer1.Source = IconList.LoadImage("weather_rain");
                    layer2.Source = IconList.LoadImage("weather_cloud_single");

                    _iconImageList = new Image[] { layer1, layer2 };

                    break;

                case 13:
                    layer1.Source = IconList.LoadImage("weather_snow_flake");
                    layer2.Source = IconList.LoadImage("weather_cloud_single");

                    _iconImageList = new Image[] { layer1, layer2 };

                    break;

                case 14:
                    layer1.Source = IconList.LoadImage("weather_light_snow2");
                    layer2.Source = IconList.LoadImage("weather_cloud_single");

                    _iconImageList = new Image[] { layer1, layer2 };

                    break;

                // Has no cloud layer. The wind is raised by 50 and the blowing snow is moved by
                // (-5, -30), so the two pictures sit at different heights within the same area.
                case 15:
                    layer1.Source = IconList.LoadImage("weather_wind");
                    layer1.RenderTransform = renderTransOffset1;

                    layer2.Source = IconList.LoadImage("weather_blowing_snow");
                    layer2.RenderTransform = renderTransOffset2;

                    _iconImageList = new Image[] { layer1, layer2 };


                    break;

                // The snowflake picture is loaded twice into two separate Image objects. Each copy
                // has its own transform, so the flake appears at two positions around the
                // light-snow layer.
                case 16:
                    layer1.Source = IconList.LoadImage("weather_light_snow2");

                    layer2.Source = IconList.LoadImage("weather_snow_flake");
                    layer2.RenderTransform = renderTransMove2;

                    layer3.Source = IconList.LoadImage("weather_snow_flake");
                    layer3.RenderTransform = renderTransMove;

                    layer4.Source = IconList.LoadImage("weather_cloud_single");

                    _iconImageList = new Image[] { layer1, layer2, layer3, layer4 };
                    break;

                case 17:
                    layer1.Source = IconList.LoadImage("weather_rain");
                    layer2.Source = IconList.LoadImage("weather_thunder");
                    layer3.Source = IconList.LoadImage("weather_cloud_single");

                    _iconImageList = new Image[] { layer1, layer2, layer3 };

                    break;

                case 18:
                    layer1.Source = IconList.LoadImage("weather_sleet");
                    layer2.Source = IconList.LoadImage("weather_cloud_single");

                    _iconImageList = new Image[] { layer1, layer2 };

                    break;

                case 19:
                    layer1.Source = IconList.LoadImage("weather_sun");
                    layer2.Source = IconList.LoadImage("weather_smoke");

                    _iconImageList = new Image[] { layer1, layer2 };

                    break;

                // The only code whose icon is haze alone, with no sun or moon.
                case 20:
                    layer1.Source = IconList.LoadImage("weather_haze");

                    _iconImageList = new Image[] { layer1 };

                    break;

                case 21:
                    layer1.Source = IconList.LoadImage("weather_sun");
                    layer2.Source = IconList.LoadImage("weather_smoke");

                    _iconImageList = new Image[] { layer1, layer2 };

                    break;

                case 22:
                    layer1.Source = IconList.LoadImage("weather_sun");
                    layer2.Source = IconList.LoadImage("weather_smoke");

                    _iconImageList = new Image[] { layer1, layer2 };

                    break;

                // Codes 23 and 24 both show the wind picture alone, raised by 30.
                case 23:
                    layer1.Source = IconList.LoadImage("weather_wind");
                    layer1.RenderTransform = renderTransOffset;

                    _iconImageList = new Image[] { layer1 };

                    break;

                case 24:
                    layer1.Source = IconList.LoadImage("weather_wind");
                    layer1.RenderTransform = renderTransOffset;

                    _iconImageList = new Image[] { layer1 };

                    break;

                case 25:
                    layer1.Source = IconList.LoadImage("weather_ice");

                    _iconImageList = new Image[] { layer1 };

                    break;

                case 26:
                    layer1.Source = IconList.LoadImage("weather_cloudy");
                    layer2.Source = IconList.LoadImage("weather_cloud_single");

                    _iconImageList = new Image[] { layer1, layer2 };

                    break;

                // The first case to fill the transform group. The group holds the scale and then
                // the move, and only the single-cloud layer uses it, so that cloud is drawn
                // smaller and offset over the moon and the larger cloudy layer.
                case 27:
                    layer1.Source = IconList.LoadImage("weather_moon");
                    layer2.Source = IconList.LoadImage("weather_cloudy");
                    layer3.Source = IconList.LoadImage("weather_cloud_single");

                    cloudTransformMoon.Children.Add(cloudScaleMoon);
                    cloudTransformMoon.Children.Add(cloudMoveMoon);

                    layer3.RenderTransform = cloudTransformMoon;

                    _iconImageList = new Image[] { layer1, layer2, layer3 };

                    break;

                // Same layering and cloud transform as case 27, with the sun in place of the moon.
                case 28:
                    layer1.Source = IconList.LoadImage("weather_sun");
                    layer2.Source = IconList.LoadImage("weather_cloudy");
                    layer3.Source = IconList.LoadImage("weather_cloud_single");

                    cloudTransformMoon.Children.Add(cloudScaleMoon);
                    cloudTransformMoon.Children.Add(cloudMoveMoon);

                    layer3.RenderTransform = cloudTransformMoon;

                    _iconImageList = new Image[] { layer1, layer2, layer3 };

                    break;

                // Unlike case 27, no transform is applied here. The moon and cloudy pictures are
                // layered as loaded.
                case 29:
                    layer1.Source = IconList.LoadImage("weather_moon");
                    layer2.Source = IconList.LoadImage("weather_cloudy");

                    _iconImageList = new Image[] { layer1, layer2 };

                    break;

                case 30:
                    layer1.Source = IconList.LoadImage("weather_sun");
                    layer2.Source = IconList.LoadImage("weather_cloudy");

                    _iconImageList = new Image[] { layer1, layer2 };

                    break;

                // Codes 31 and 32 each give a single layer, moon or sun, with no cloud. Code 36
                // repeats the sun-only icon.
                case 31:
                    layer1.Source = IconList.LoadImage("weather_moon");

                    _iconImageList = new Image[] { layer1 };

                    break;

                case 32:
                    layer1.Source = IconList.LoadImage("weather_sun");

                    _iconImageList = new Image[] { layer1 };

                    break;

                case 33:
                    layer1.Source = IconList.LoadImage("weather_moon");
                    layer2.Source = IconList.LoadImage("weather_haze");

                    _iconImageList = new Image[] { layer1, layer2 };

                    break;

                case 34:
                    layer1.Source = IconList.LoadImage("weather_sun");
                    layer2.Source = IconList.LoadImage("weather_haze");

                    _iconImageList = new Image[] { layer1, layer2 };

                    break;

                case 35:
                    layer1.Source = IconList.LoadImage("weather_rain");
                    layer2.Source = IconList.LoadImage("weather_thunder");
                    layer3.Source = IconList.LoadImage("weather_cloud_single");

                    _iconImageList = new Image[] { layer1, layer2, layer3 };

                    break;

                case 36:
                    layer1.Source = IconList.LoadImage("weather_sun");

                    _iconImageList = new Image[] { layer1 };

                    break;

                // Cases 37 and 38 load the same four pictures. Only 37 shrinks and moves its cloud
                // layer, the last of the four.
                case 37:
                    layer1.Source = IconList.LoadImage("weather_sun");
                    layer2.Source = IconList.LoadImage("weather_light_rain");
                    layer3.Source = IconList.LoadImage("weather_thunder");
                    layer4.Source = IconList.LoadImage("weather_cloud_single");

                    cloudTransformMoon.Children.Add(cloudScaleMoon);
                    cloudTransformMoon.Children.Add(cloudMoveMoon);

                    layer4.RenderTransform = cloudTransformMoon;

                    _iconImageList = new Image[] { layer1, layer2, layer3, layer4 };

                    break;

                case 38:
                    layer1.Source = IconList.LoadImage("weather_sun");
                    layer2.Source = IconList.LoadImage("weather_light_rain");
                    layer3.Source = IconList.LoadImage("weather_thunder");
                    layer4.Source = IconList.LoadImage("weather_cloud_single");

                    _iconImageList = new Image[] { layer1, layer2, layer3, layer4 };

                    break;

                case 39:
                    layer1.Source = IconList.LoadImage("weather_sun");
                    layer2.Source = IconList.LoadImage("weather_medium_rain");
                    layer3.Source = IconList.LoadImage("weather_cloud_single");

                    _iconImageList = new Image[] { layer1, layer2, layer3 };

                    break;

                case 40:
                    layer1.Source = IconList.LoadImage("weather_rain");
                    layer2.Source = IconList.LoadImage("weather_cloud_single");

                    _iconImageList = new Image[] { layer1, layer2 };

                    break;

                case 41:
                    layer1.Source = IconList.LoadImage("weather_sun");
                    layer2.Source = IconList.LoadImage("weather_light_snow2");
                    layer3.Source = IconList.LoadImage("weather_cloud_single");

                    _iconImageList = new Image[] { layer1, layer2, layer3 };

                    break;

                case 42:
                    layer1.Source = IconList.LoadImage("weather_snow");
                    layer2.Source = IconList.LoadImage("weather_cloud_single");

                    _iconImageList = new Image[] { layer1, layer2 };

                    break;

                case 43:
                    layer1.Source = IconList.LoadImage("weather_wind");
                    layer2.Source = IconList.LoadImage("weather_blowing_snow");
                    layer3.Source = IconList.LoadImage("weather_cloud_single");

                    _iconImageList = new Image[] { layer1, layer2, layer3 };

                    break;

                // Gives the same single no-data layer as the default branch, but for the explicit
                // code 44.
                case 44:
                    layer1.Source = IconList.LoadImage("weather_no_data");

                    _iconImageList = new Image[] { layer1 };

                    break;

                case 45:
                    layer1.Source = IconList.LoadImage("weather_moon");
                    layer2.Source = IconList.LoadImage("weather_medium_rain");
                    layer3.Source = IconList.LoadImage("weather_cloud_single");

                    _iconImageList = new Image[] { layer1, layer2, layer3 };

                    break;

                case 46:
                    layer1.Source = IconList.LoadImage("weather_moon");
                    layer2.Source = IconList.LoadImage("weather_light_snow2");
                    layer3.Source = IconList.LoadImage("weather_cloud_single");

                    _iconImageList = new Image[] { layer1, layer2, layer3 };

                    break;

                // The moon counterpart of case 38: light rain, thunder and an untransformed cloud
                // over the moon.
                case 47:
                    layer1.Source = IconList.LoadImage("weather_moon");
                    layer2.Source = IconList.LoadImage("weather_light_rain");
                    layer3.Source = IconList.LoadImage("weather_thunder");
                    layer4.Source = IconList.LoadImage("weather_cloud_single");

                    _iconImageList = new Image[] { layer1, layer2, layer3, layer4 };

                    break;

                // The only case whose picture name does not start with the weather_ prefix. It
                // yields a single exclamation-point layer.
                case 48:
                    layer1.Source = IconList.LoadImage("exclamation_point");

                    _iconImageList = new Image[] { layer1 };

                    break;

                // Catches every code not matched above, including negatives and values above 48.
                // It leaves one no-data layer, so the array is not left empty.
                default:
                    layer1.Source = IconList.LoadImage("weather_no_data");

                    _iconImageList = new Image[] { layer1 };

                    break;
            }
            #endregion
        }
        #endregion  
    }
}

/*
 * Builds, in code, one list cell for a branch on the promotions detail page: a grey outer frame
 * holds a white card whose vertical stack shows bound labels for the branch name, street, two
 * phones and seven daily schedule entries, then a fixed "Ver Ubicación" label and a row of four
 * tappable social images. All text and image sources are bindings against the cell's binding
 * context, so each path string must match a property on the bound item. Every label is made by one
 * shared factory, so font, centring and margins stay consistent.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ZensaNex.CydeLio.App.Models;
using Plugin.Messaging;
using ZXing;
using ZensaNex.CydeLio.App.Services;
using ZXing.QrCode;
using Plugin.Share;

namespace ZensaNex.CydeLio.App.Views
{
    public partial class PromotionsDetails : ContentPage
    {
        private static readonly Color BranchTextColor = Color.FromRgb(51, 51, 51);

        /// <summary>
        /// iOS takes the font's family name, while Android takes the bundled file name plus "#" and
        /// the family name; any other platform gets null, and the labels keep the default font.
        /// </summary>
        private static string NexaRegularFont
        {
            get
            {
                switch (Device.RuntimePlatform)
                {
                    case Device.iOS:
                        return "NexaRegular";
                    case Device.Android:
                        return "NexaRegular.ttf#NexaRegular";
                    default:
                        return null;
                }
            }
        }

        /// <summary>
        /// Each call builds a fresh tree of views and shares no instance state, so it can be called
        /// once per cell. The bindings stay empty until the cell's BindingContext is set, and a
        /// path that matches no property leaves its label blank.
        /// </summary>
        private ViewCell CreateBranchCell()
        {
            var outerLayout = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.FromRgb(204, 204, 204),
                Margin = new Thickness(20, 0, 20, 20)
            };

            var cardLayout = new StackLayout
            {
                BackgroundColor = Color.White,
                Margin = new Thickness(20, 20, 20, 20),
                Orientation = StackOrientation.Horizontal
            };

            // TranslationY moves the stack down by 10 after layout without changing its measured
            // size, so the card does not grow to make room for the shift.
            var detailsLayout = new StackLayout
            {
                Margin = new Thickness(10),
                Orientation = StackOrientation.Vertical,
                BackgroundColor = Color.White,
                TranslationY = 10
            };

            // The branch name stands out from the size-15 detail lines through its size of 20 and
            // the page's TextPurple colour.
            var ubicationNameLabel = CreateBranchLabel(20, TextPurple, new Thickness(5, 0, 0, 0));
            ubicationNameLabel.VerticalTextAlignment = TextAlignment.Center;
            ubicationNameLabel.HorizontalTextAlignment = TextAlignment.Center;
            ubicationNameLabel.SetBinding(Label.TextProperty, "nombreUbicacion");
            detailsLayout.Children.Add(ubicationNameLabel);

            var labelCalle = CreateBranchLabel(15, BranchTextColor, new Thickness(5, 0, 0, 0));
            labelCalle.VerticalTextAlignment = TextAlignment.Center;
            labelCalle.HorizontalTextAlignment = TextAlignment.Center;
            labelCalle.SetBinding(Label.TextProperty, "calle");
            detailsLayout.Children.Add(labelCalle);

            var telLabel = CreateBranchLabel(15, BranchTextColor, new Thickness(5, 0, 0, 0));
            telLabel.Text = "Teléfonos:";
            detailsLayout.Children.Add(telLabel);

            // Both phone labels are always added, even when tel2 is empty, so a blank line can
            // appear in the card.
            detailsLayout.Children.Add(CreateBoundBranchLabel("tel1", 15));
            detailsLayout.Children.Add(CreateBoundBranchLabel("tel2", 15));

            var hrsLabel = CreateBranchLabel(15, BranchTextColor, new Thickness(5, 0, 0, 0));
            hrsLabel.Text = "Horarios:";
            detailsLayout.Children.Add(hrsLabel);

            // These dotted paths bind through the item's Schedule property; if Schedule is null,
            // all seven labels stay blank.
            detailsLayout.Children.Add(CreateBoundBranchLabel("Schedule.Monday", 13));
            detailsLayout.Children.Add(CreateBoundBranchLabel("Schedule.Tuesday", 13));
            detailsLayout.Children.Add(CreateBoundBranchLabel("Schedule.Wednesday", 13));
            detailsLayout.Children.Add(CreateBoundBranchLabel("Schedule.Thursday", 13));
            detailsLayout.Children.Add(CreateBoundBranchLabel("Schedule.Friday", 13));
            detailsLayout.Children.Add(CreateBoundBranchLabel("Schedule.Saturday", 13));
            detailsLayout.Children.Add(CreateBoundBranchLabel("Schedule.Sunday", 13));

            // This label only shows text: no tap gesture is attached here.
            var labelUbication = CreateBranchLabel(20, HeaderColor, new Thickness(5, 5, 0, 0));
            labelUbication.Text = "Ver Ubicación";
            detailsLayout.Children.Add(labelUbication);

            var socialLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.Center
            };
            // Only the first icon has a left margin of 20, which offsets the centred row; each
            // icon binds its own source path and calls its own page handler.
            socialLayout.Children.Add(CreateSocialImage("ImageRouteFb", new Thickness(20, 0, 0, 20), TapGestureRecognizer_Tapped_facebook));
            socialLayout.Children.Add(CreateSocialImage("ImageRouteInstagram", new Thickness(0, 0, 0, 20), TapGestureRecognizer_Tapped_instagram));
            socialLayout.Children.Add(CreateSocialImage("ImageRouteYoutube", new Thickness(0, 0, 0, 20), TapGestureRecognizer_Tapped_youtube));
            socialLayout.Children.Add(CreateSocialImage("ImageRouteTwitter", new Thickness(0, 0, 0, 20), TapGestureRecognizer_Tapped_twitter));
            detailsLayout.Children.Add(socialLayout);

            cardLayout.Children.Add(detailsLayout);
            outerLayout.Children.Add(cardLayout);

            return new ViewCell { View = outerLayout };
        }

        /// <summary>
        /// Every label is centred on both axes and uses the platform font from NexaRegularFont.
        /// </summary>
        private static Label CreateBranchLabel(double fontSize, Color textColor, Thickness margin)
        {
            return new Label
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                Margin = margin,
                TextColor = textColor,
                FontSize = fontSize,
                FontFamily = NexaRegularFont
            };
        }

        /// <summary>
        /// Fixes the colour to BranchTextColor and the left margin to 5, so callers choose only the
        /// binding path and size.
        /// </summary>
        private static Label CreateBoundBranchLabel(string path, double fontSize)
        {
            var label = CreateBranchLabel(fontSize, BranchTextColor, new Thickness(5, 0, 0, 0));
            label.SetBinding(Label.TextProperty, path);
            return label;
        }

        private static Image CreateSocialImage(string sourcePath, Thickness margin, EventHandler tapped)
        {
            var image = new Image { Margin = margin };
            image.SetBinding(Image.SourceProperty, sourcePath);

            // With NumberOfTapsRequired set to 1, the handler runs on a single tap; each image
            // gets its own recognizer.
            var tapGesture = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            tapGesture.Tapped += tapped;
            image.GestureRecognizers.Add(tapGesture);

            return image;
        }
    }
}

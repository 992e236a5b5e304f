/*
 * Builds in code the list cell that shows one location's details: name, street, two phones, a
 * seven-day schedule, a location caption and a row of four social icons. CreateDetailCell makes
 * the labels with CreateInfoLabel and the icons with CreateSocialImage, stacks them vertically,
 * then wraps them in a white card inside a grey frame. Bound labels and images read their values
 * by property path from the cell's binding context, so they show data only once an item with those
 * properties is assigned. NexaRegularFont picks the font name for each platform.
 */
using System;
using ZensaNex.CydeLio.App;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZensaNex.CydeLio.App.Views
{
    public partial class PomotionDetailServices : ContentPage
    {
        string UrlFacebook;
        string UrlYoutube;
        string UrlTwitter;
        string UrlInstagram;
        /// <summary>
        /// Each call builds a new, separate view tree, so every cell gets its own labels, images
        /// and tap recognizers.
        /// </summary>
        ViewCell CreateDetailCell()
        {
            var ubicationNameLabel = new Label
            {
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                Margin = new Thickness(5, 0, 0, 0),
                TextColor = Color.FromHex("#685296"),
                FontSize = 20,
                FontFamily = NexaRegularFont()
            };
            // The path is resolved against the cell's binding context; if the item lacks this
            // property, Xamarin.Forms leaves the text empty instead of throwing.
            ubicationNameLabel.SetBinding(Label.TextProperty, "nombreUbicacion");

            var streetLabel = CreateInfoLabel(15);
            // CreateInfoLabel only centers the label within its parent; these two lines also
            // center the text, which matters when a long street wraps onto several lines.
            streetLabel.VerticalTextAlignment = TextAlignment.Center;
            streetLabel.HorizontalTextAlignment = TextAlignment.Center;
            streetLabel.SetBinding(Label.TextProperty, "calle");

            var phonesLabel = CreateInfoLabel(15);
            // A fixed heading with no binding, so it shows even when both phone values are empty.
            phonesLabel.Text = "Teléfonos:";

            var phone1Label = CreateInfoLabel(15);
            phone1Label.SetBinding(Label.TextProperty, "tel1");

            var phone2Label = CreateInfoLabel(15);
            phone2Label.SetBinding(Label.TextProperty, "tel2");

            var hoursLabel = CreateInfoLabel(15);
            hoursLabel.Text = "Horarios:";

            // The schedule lines use size 13, a step below the size 15 of the headings above them.
            var mondayLabel = CreateInfoLabel(13);
            // The dotted path goes through a nested Schedule object; if Schedule is null, the
            // label stays empty.
            mondayLabel.SetBinding(Label.TextProperty, "Schedule.Monday");

            var tuesdayLabel = CreateInfoLabel(13);
            tuesdayLabel.SetBinding(Label.TextProperty, "Schedule.Tuesday");

            var wednesdayLabel = CreateInfoLabel(13);
            wednesdayLabel.SetBinding(Label.TextProperty, "Schedule.Wednesday");

            var thursdayLabel = CreateInfoLabel(13);
            thursdayLabel.SetBinding(Label.TextProperty, "Schedule.Thursday");

            var fridayLabel = CreateInfoLabel(13);
            fridayLabel.SetBinding(Label.TextProperty, "Schedule.Friday");

            var saturdayLabel = CreateInfoLabel(13);
            saturdayLabel.SetBinding(Label.TextProperty, "Schedule.Saturday");

            var sundayLabel = CreateInfoLabel(13);
            sundayLabel.SetBinding(Label.TextProperty, "Schedule.Sunday");

            // A top margin of 20 separates this caption from the schedule block above it.
            var ubicationLabel = new Label
            {
                Text = "Ver Ubicación",
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                Margin = new Thickness(5, 20, 0, 0),
                TextColor = Color.FromHex("#D11C60"),
                FontSize = 20,
                FontFamily = NexaRegularFont()
            };

            var socialLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.Center
            };
            // The first argument is a binding path, not a file name: each image's Source comes
            // from the item's ImageRouteFb, ImageRouteInstagram and similar properties. Only the
            // first icon has a left margin of 20, which shifts the whole row right.
            socialLayout.Children.Add(CreateSocialImage("ImageRouteFb", new Thickness(20, 0, 0, 20), TapGestureRecognizer_Tapped_facebook));
            socialLayout.Children.Add(CreateSocialImage("ImageRouteInstagram", new Thickness(0, 0, 0, 20), TapGestureRecognizer_Tapped_instagram));
            socialLayout.Children.Add(CreateSocialImage("ImageRouteYoutube", new Thickness(0, 0, 0, 20), TapGestureRecognizer_Tapped_youtube));
            socialLayout.Children.Add(CreateSocialImage("ImageRouteTwitter", new Thickness(0, 0, 0, 20), TapGestureRecognizer_Tapped_twitter));

            // TranslationY moves the drawn content 10 units down after layout, without changing
            // the space the layout takes.
            var detailLayout = new StackLayout
            {
                Margin = new Thickness(10),
                Orientation = StackOrientation.Vertical,
                BackgroundColor = Color.White,
                TranslationY = 10
            };
            // The order of these Add calls is the top-to-bottom order on screen.
            detailLayout.Children.Add(ubicationNameLabel);
            detailLayout.Children.Add(streetLabel);
            detailLayout.Children.Add(phonesLabel);
            detailLayout.Children.Add(phone1Label);
            detailLayout.Children.Add(phone2Label);
            detailLayout.Children.Add(hoursLabel);
            detailLayout.Children.Add(mondayLabel);
            detailLayout.Children.Add(tuesdayLabel);
            detailLayout.Children.Add(wednesdayLabel);
            detailLayout.Children.Add(thursdayLabel);
            detailLayout.Children.Add(fridayLabel);
            detailLayout.Children.Add(saturdayLabel);
            detailLayout.Children.Add(sundayLabel);
            detailLayout.Children.Add(ubicationLabel);
            detailLayout.Children.Add(socialLayout);

            // With its margin of 20 on every side, this white card leaves a 20-unit grey band from
            // the outer layout's background around it.
            var cardLayout = new StackLayout
            {
                BackgroundColor = Color.White,
                Margin = new Thickness(20, 20, 20, 20),
                Orientation = StackOrientation.Horizontal
            };
            cardLayout.Children.Add(detailLayout);

            var outerLayout = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.FromHex("#CCCCCC"),
                Margin = new Thickness(20, 0, 20, 20)
            };
            outerLayout.Children.Add(cardLayout);

            return new ViewCell { View = outerLayout };
        }

        /// <summary>
        /// Returns a dark-grey label with a 5-unit left margin; the caller sets its text or binding
        /// and any text alignment.
        /// </summary>
        static Label CreateInfoLabel(double fontSize)
        {
            return new Label
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                Margin = new Thickness(5, 0, 0, 0),
                TextColor = Color.FromHex("#333333"),
                FontSize = fontSize,
                FontFamily = NexaRegularFont()
            };
        }

        /// <summary>
        /// Each call makes its own single-tap recognizer, so a tap on one icon raises only the
        /// handler passed for that icon.
        /// </summary>
        static Image CreateSocialImage(string sourcePath, Thickness margin, EventHandler tapped)
        {
            var image = new Image { Margin = margin };
            image.SetBinding(Image.SourceProperty, sourcePath);

            var tap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            tap.Tapped += tapped;
            image.GestureRecognizers.Add(tap);

            return image;
        }

        /// <summary>
        /// Android takes the "file#family" form that names the font asset, iOS takes the family
        /// name alone, and other platforms get null, which leaves the default font.
        /// </summary>
        static string NexaRegularFont()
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
}

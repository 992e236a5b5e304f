/*
 * Builds the detail page's view tree in code: a back arrow, a white card with the company header,
 * discount button, review, benefits, restrictions, validity dates and web/state area, then a pink
 * branches list with a spinner. Most labels start empty or hidden, and fields keep references to
 * them.
 */
using System;
using System.ComponentModel;
using ZensaNex.CydeLio.App.Models;
using ZensaNex.CydeLio.App.ViewModels;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZensaNex.CydeLio.App.Views
{
    [DesignTimeVisible(false)]
    public partial class PomotionDetailServices : ContentPage
    {
        Image arrow2;
        Image ImageCompany;
        Label labelNombreComercial;
        Label labelId;
        Button btnTipoDescuento;
        Label labelResena;
        Label labelBeneficios;
        Label labelDescuentos;
        Label labelRestricciones;
        Label labelInicio;
        Label labelFin;
        StackLayout stackInformation;
        Label labelWebPage;
        StackLayout webViewLayout;
        Label StateLabel;
        ActivityIndicator activityIndicator;
        ListView listC;

        /// <summary>
        /// The font name depends on the platform: iOS uses the font name alone, Android the asset
        /// file plus the name, and any other platform gets null.
        /// </summary>
        static string NexaBold
        {
            get
            {
                switch (Device.RuntimePlatform)
                {
                    case Device.iOS:
                        return "Nexa-Bold";
                    case Device.Android:
                        return "Nexa-Bold.ttf#Nexa-Bold";
                    default:
                        return null;
                }
            }
        }

        /// <summary>
        /// Sets Content to a ScrollView around the whole tree. The spinner's IsRunning is bound to
        /// IsBusy on the page's binding context.
        /// </summary>
        void InitializeComponent()
        {
            var pink = Color.FromHex("#D11C60");
            var purple = Color.FromHex("#685296");
            var red = Color.FromHex("#FF0033");

            if (Device.RuntimePlatform == Device.iOS)
                Padding = new Thickness(0, 20, 0, 0);

            var tapBack = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            tapBack.Tapped += TapGestureRecognizer_Tapped_2;

            arrow2 = new Image
            {
                IsVisible = true,
                Source = "arrow.png",
                HorizontalOptions = LayoutOptions.Start,
                TranslationY = 10,
                Margin = new Thickness(22, 0, 0, 0)
            };
            arrow2.GestureRecognizers.Add(tapBack);

            var headerBackground = new StackLayout
            {
                Children =
                {
                    new Image
                    {
                        Source = "fondoDetalles.png",
                        Margin = new Thickness(20, 0, 20, 0),
                        TranslationY = -10,
                        HeightRequest = 200,
                        WidthRequest = 300
                    }
                }
            };

            ImageCompany = new Image
            {
                Margin = new Thickness(10, 0, 10, 0),
                VerticalOptions = LayoutOptions.Center,
                HeightRequest = 100,
                WidthRequest = 100
            };

            labelNombreComercial = new Label
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(20, 0, 20, 20),
                TextColor = purple,
                FontSize = 22,
                FontFamily = NexaBold
            };

            labelId = new Label
            {
                IsVisible = false,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(20, 0, 20, 20),
                TextColor = purple,
                FontSize = 22,
                FontFamily = NexaBold,
                Text = "+"
            };

            var companyHeader = new StackLayout
            {
                Children =
                {
                    new StackLayout
                    {
                        Orientation = StackOrientation.Horizontal,
                        BackgroundColor = Color.White,
                        Children = { ImageCompany, labelNombreComercial, labelId }
                    }
                }
            };

            btnTipoDescuento = new Button
            {
                BorderRadius = 40,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Margin = new Thickness(0),
                HeightRequest = 80,
                WidthRequest = 80,
                TextColor = Color.White,
                FontFamily = "Nexa-Bold.ttf#Nexa-Bold",
                BackgroundColor = red,
                BorderColor = red
            };

            labelResena = new Label
            {
                IsVisible = false,
                Margin = new Thickness(20, 0, 20, 20),
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.Center,
                TextColor = purple,
                FontSize = 14,
                FontFamily = NexaBold
            };

            var reviewSection = new StackLayout
            {
                Children =
                {
                    new StackLayout { Children = { btnTipoDescuento } },
                    new Label
                    {
                        Text = "Reseña",
                        HorizontalOptions = LayoutOptions.Center,
                        Margin = new Thickness(0, 20, 0, 0),
                        FontSize = 14,
                        FontFamily = NexaBold
                    },
                    labelResena
                }
            };

            labelBeneficios = new Label
            {
                IsVisible = false,
                Text = "Beneficios:",
                HorizontalOptions = LayoutOptions.Center,
                TextColor = pink,
                FontSize = 15,
                FontFamily = NexaBold
            };

            labelDescuentos = new Label
            {
                IsVisible = false,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.Center,
                TextColor = pink,
                FontSize = 15,
                FontFamily = NexaBold
            };

            labelRestricciones = new Label
            {
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.Center,
                FontSize = 14,
                FontFamily = NexaBold
            };

            labelInicio = new Label { FontSize = 14, FontFamily = NexaBold };
            labelFin = new Label { FontSize = 14, FontFamily = NexaBold };

            var validity = new StackLayout
            {
                Margin = new Thickness(0),
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                TranslationY = 10,
                Children =
                {
                    new Label { Text = "Válido del", FontSize = 14, FontFamily = NexaBold },
                    labelInicio,
                    new Label { Text = "al", FontSize = 14, FontFamily = NexaBold },
                    labelFin
                }
            };

            labelWebPage = new Label
            {
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                IsVisible = false,
                HorizontalOptions = LayoutOptions.Center,
                Margin = new Thickness(0, 20, 0, 20),
                TextColor = purple,
                FontSize = 17,
                FontFamily = NexaBold
            };

            webViewLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(20, 0, 20, 0),
                VerticalOptions = LayoutOptions.FillAndExpand
            };

            StateLabel = new Label
            {
                IsVisible = false,
                HorizontalOptions = LayoutOptions.Center,
                FontSize = 15,
                FontFamily = "Nexa-Bold.ttf#Nexa-Bold",
                Margin = new Thickness(10, 0, 10, 20)
            };

            stackInformation = new StackLayout
            {
                Margin = new Thickness(0, 20, 0, 0),
                Children = { labelWebPage, webViewLayout, StateLabel }
            };

            var details = new StackLayout
            {
                Margin = new Thickness(20, 0, 20, 20),
                Children =
                {
                    labelBeneficios,
                    labelDescuentos,
                    new Label
                    {
                        Text = "Restricciones",
                        HorizontalOptions = LayoutOptions.Center,
                        FontSize = 14,
                        FontFamily = NexaBold
                    },
                    labelRestricciones,
                    validity,
                    stackInformation,
                    new StackLayout { VerticalOptions = LayoutOptions.FillAndExpand }
                }
            };

            var card = new StackLayout
            {
                BackgroundColor = Color.White,
                HorizontalOptions = LayoutOptions.Center,
                TranslationY = -60,
                Spacing = 0,
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(20, 0, 20, 0),
                Children = { companyHeader, reviewSection, details }
            };

            activityIndicator = new ActivityIndicator
            {
                Color = Color.White,
                HeightRequest = 80,
                WidthRequest = 80,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            activityIndicator.SetBinding(ActivityIndicator.IsRunningProperty, "IsBusy");

            var branchesHeader = new StackLayout
            {
                Children =
                {
                    new Label
                    {
                        Text = "Sucursales",
                        TextColor = Color.White,
                        Margin = new Thickness(20, 0, 0, 0),
                        TranslationY = -20,
                        FontSize = 20,
                        FontFamily = "Nexa-Bold.ttf#Nexa-Bold"
                    },
                    new StackLayout { Children = { activityIndicator } }
                }
            };

            listC = new ListView
            {
                BackgroundColor = pink,
                HasUnevenRows = true,
                IsVisible = true,
                VerticalOptions = LayoutOptions.FillAndExpand,
                ItemTemplate = new DataTemplate(CreateDetailCell)
            };

            var main = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = pink,
                Children = { arrow2, headerBackground, card, branchesHeader, listC }
            };

            Content = new ScrollView
            {
                Content = new StackLayout { Children = { main } }
            };
        }
    }
}

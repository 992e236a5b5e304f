/*
 * Builds the promotion details page in code. A scroll view wraps a two-row grid: the first row
 * holds a colored header with a back arrow, a white details card and a branches heading with a
 * busy indicator, and the second row holds the branch list. The fields keep the controls that show
 * per-promotion values.
 */
namespace ZensaNex.CydeLio.App.Views
{
    using Models;
    using Xamarin.Essentials;
    using Xamarin.Forms;

    public partial class PromotionsDetails : ContentPage
    {
        ScrollView scroll;
        Image arrow2;
        StackLayout DetailsStackLayout;
        Image ImageCompany;
        Label labelNombreComercial;
        Label labelId;
        Label labelMunicipality;
        Button btnTipoDescuento;
        Label labelResena;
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

        private static readonly Color HeaderColor = Color.FromRgb(209, 28, 96);
        private static readonly Color TextPurple = Color.FromRgb(104, 82, 150);
        private static readonly Color DiscountRed = Color.FromRgb(255, 0, 51);
        /// <summary>
        /// Used as-is by the discount button, StateLabel and the branches heading, whatever the
        /// platform.
        /// </summary>
        private const string AndroidNexaBold = "Nexa-Bold.ttf#Nexa-Bold";

        /// <summary>
        /// iOS takes the family name and Android takes the file#family form; any other platform
        /// gets null, which leaves the default font.
        /// </summary>
        private static string NexaBoldFont
        {
            get
            {
                switch (Device.RuntimePlatform)
                {
                    case Device.iOS:
                        return "Nexa-Bold";
                    case Device.Android:
                        return AndroidNexaBold;
                    default:
                        return null;
                }
            }
        }

        /// <summary>
        /// The details card's negative TranslationY pulls it up over the header image. The spinner
        /// follows the binding context's IsBusy.
        /// </summary>
        private void InitializeComponent()
        {
            BackgroundColor = Color.FromRgb(219, 219, 219);
            Padding = Device.RuntimePlatform == Device.iOS ? new Thickness(0, 20, 0, 0) : new Thickness();

            scroll = new ScrollView();

            var grid = new Grid { RowSpacing = 0 };
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            var topLayout = new StackLayout { VerticalOptions = LayoutOptions.FillAndExpand };
            Grid.SetRow(topLayout, 0);

            var headerLayout = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = HeaderColor
            };

            arrow2 = new Image
            {
                IsVisible = true,
                Source = "arrow.png",
                HorizontalOptions = LayoutOptions.Start,
                TranslationY = 10,
                Margin = new Thickness(22, 0, 0, 0)
            };
            var arrowTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            arrowTap.Tapped += TapGestureRecognizer_Tapped_2;
            arrow2.GestureRecognizers.Add(arrowTap);
            headerLayout.Children.Add(arrow2);

            var backgroundLayout = new StackLayout();
            backgroundLayout.Children.Add(new Image
            {
                Source = "fondoDetalles.png",
                Margin = new Thickness(20, 0, 20, 0),
                TranslationY = -10,
                HeightRequest = 200,
                WidthRequest = 300
            });
            headerLayout.Children.Add(backgroundLayout);

            DetailsStackLayout = new StackLayout
            {
                BackgroundColor = Color.White,
                HorizontalOptions = LayoutOptions.Center,
                TranslationY = -60,
                Spacing = 0,
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(20, 0, 20, 0)
            };

            var companyOuterLayout = new StackLayout();
            var companyLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                BackgroundColor = Color.White
            };

            ImageCompany = new Image
            {
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(10, 0, 10, 0),
                HeightRequest = 100,
                WidthRequest = 100
            };
            companyLayout.Children.Add(ImageCompany);

            labelNombreComercial = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                Margin = new Thickness(20, 0, 20, 0),
                TextColor = TextPurple,
                FontSize = 20,
                FontFamily = NexaBoldFont
            };
            companyLayout.Children.Add(labelNombreComercial);

            labelId = new Label
            {
                IsVisible = false,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(20, 0, 20, 20),
                TextColor = TextPurple,
                FontSize = 22,
                FontFamily = NexaBoldFont
            };
            companyLayout.Children.Add(labelId);

            labelMunicipality = new Label
            {
                IsVisible = false,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(20, 0, 20, 20),
                TextColor = TextPurple,
                FontSize = 22,
                FontFamily = NexaBoldFont
            };
            companyLayout.Children.Add(labelMunicipality);

            companyOuterLayout.Children.Add(companyLayout);
            DetailsStackLayout.Children.Add(companyOuterLayout);

            var reviewLayout = new StackLayout();
            var discountLayout = new StackLayout();
            btnTipoDescuento = new Button
            {
                BorderRadius = 40,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Margin = new Thickness(0),
                HeightRequest = 80,
                WidthRequest = 80,
                TextColor = Color.White,
                FontFamily = AndroidNexaBold,
                BackgroundColor = DiscountRed,
                BorderColor = DiscountRed
            };
            discountLayout.Children.Add(btnTipoDescuento);
            reviewLayout.Children.Add(discountLayout);

            reviewLayout.Children.Add(new Label
            {
                Text = "Reseña:",
                HorizontalOptions = LayoutOptions.Center,
                Margin = new Thickness(0, 20, 0, 0),
                TextColor = TextPurple,
                FontSize = 15,
                FontFamily = NexaBoldFont
            });

            labelResena = new Label
            {
                Margin = new Thickness(20, 0, 20, 0),
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.Center,
                TextColor = TextPurple,
                FontSize = 14,
                FontFamily = NexaBoldFont
            };
            reviewLayout.Children.Add(labelResena);
            DetailsStackLayout.Children.Add(reviewLayout);

            var benefitsLayout = new StackLayout { Margin = new Thickness(0, 5, 0, 0) };

            benefitsLayout.Children.Add(new Label
            {
                Text = "Beneficios:",
                HorizontalOptions = LayoutOptions.Center,
                TextColor = HeaderColor,
                FontSize = 15,
                FontFamily = NexaBoldFont
            });

            labelDescuentos = new Label
            {
                Margin = new Thickness(20, 0, 20, 0),
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.Center,
                TextColor = HeaderColor,
                FontSize = 15,
                FontFamily = NexaBoldFont
            };
            benefitsLayout.Children.Add(labelDescuentos);

            benefitsLayout.Children.Add(new Label
            {
                Text = "Restricciones",
                HorizontalOptions = LayoutOptions.Center,
                Margin = new Thickness(0, 20, 0, 0),
                FontSize = 14,
                FontFamily = NexaBoldFont
            });

            labelRestricciones = new Label
            {
                Margin = new Thickness(20, 0, 20, 0),
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.Center,
                FontSize = 14,
                FontFamily = NexaBoldFont
            };
            benefitsLayout.Children.Add(labelRestricciones);

            var validityLayout = new StackLayout
            {
                Margin = new Thickness(0),
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Orientation = StackOrientation.Horizontal,
                TranslationY = 10
            };
            validityLayout.Children.Add(new Label
            {
                Text = "Válido del",
                FontSize = 14,
                FontFamily = NexaBoldFont
            });
            labelInicio = new Label
            {
                FontSize = 14,
                FontFamily = NexaBoldFont
            };
            validityLayout.Children.Add(labelInicio);
            validityLayout.Children.Add(new Label
            {
                Text = "al",
                FontSize = 14,
                FontFamily = NexaBoldFont
            });
            labelFin = new Label
            {
                FontSize = 14,
                FontFamily = NexaBoldFont
            };
            validityLayout.Children.Add(labelFin);
            benefitsLayout.Children.Add(validityLayout);

            stackInformation = new StackLayout { Margin = new Thickness(0, 20, 0, 0) };

            labelWebPage = new Label
            {
                HorizontalOptions = LayoutOptions.Center,
                TextColor = TextPurple,
                FontSize = 17,
                Margin = new Thickness(20, 0, 0, 20),
                FontFamily = NexaBoldFont
            };
            stackInformation.Children.Add(labelWebPage);

            webViewLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(20, 0, 20, 0),
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            stackInformation.Children.Add(webViewLayout);

            StateLabel = new Label
            {
                IsVisible = false,
                HorizontalOptions = LayoutOptions.Center,
                FontSize = 15,
                FontFamily = AndroidNexaBold,
                Margin = new Thickness(10, 0, 10, 20)
            };
            stackInformation.Children.Add(StateLabel);

            benefitsLayout.Children.Add(stackInformation);
            benefitsLayout.Children.Add(new StackLayout { VerticalOptions = LayoutOptions.FillAndExpand });
            DetailsStackLayout.Children.Add(benefitsLayout);
            headerLayout.Children.Add(DetailsStackLayout);

            var branchesHeaderLayout = new StackLayout();
            branchesHeaderLayout.Children.Add(new Label
            {
                Text = "Sucursales",
                TextColor = Color.White,
                Margin = new Thickness(20, 0, 0, 0),
                TranslationY = -20,
                FontSize = 20,
                FontFamily = AndroidNexaBold
            });

            var indicatorLayout = new StackLayout();
            activityIndicator = new ActivityIndicator
            {
                Color = Color.White,
                HeightRequest = 80,
                WidthRequest = 80,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            activityIndicator.SetBinding(ActivityIndicator.IsRunningProperty, "IsBusy");
            indicatorLayout.Children.Add(activityIndicator);
            branchesHeaderLayout.Children.Add(indicatorLayout);
            headerLayout.Children.Add(branchesHeaderLayout);

            topLayout.Children.Add(headerLayout);
            grid.Children.Add(topLayout);

            var branchesLayout = new AbsoluteLayout { VerticalOptions = LayoutOptions.FillAndExpand };
            Grid.SetRow(branchesLayout, 1);

            listC = new ListView(ListViewCachingStrategy.RecycleElement)
            {
                BackgroundColor = HeaderColor,
                HasUnevenRows = true,
                IsVisible = true,
                VerticalOptions = LayoutOptions.FillAndExpand
            };

            listC.ItemTemplate = new DataTemplate(CreateBranchCell);

            branchesLayout.Children.Add(listC);
            grid.Children.Add(branchesLayout);

            scroll.Content = grid;
            Content = scroll;
        }
    }
}

/*
 * Lists dental surgeons (category "Médico Especialista", subcategory "Cirujano Dentista") and lets
 * the user narrow them by state through pickerEstado or by name through searchBar. Each load path
 * fetches its source lists, sets each item's ImageRoute from its idEmpresa, filters and sorts by
 * nombreUbicacion, then assigns listC.ItemsSource. The page's IsBusy flag drives
 * activityIndicator's visibility through a binding, so each load path sets it true before
 * fetching. Tapping a row opens a detail page modally, and the tap and button handlers swap
 * between the filter panels and the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZensaNex.CydeLio.App.Class;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZensaNex.CydeLio.App.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class DentalHealth : ContentPage
	{
		public DentalHealth()
		{
			InitializeComponent();
            // Loadist is async void, so the constructor goes on after its first await and the list
            // fills in later; its synchronous IsBusy = true runs before the binding below, which
            // takes the current value when it is set.
            Loadist();
            listC.ItemSelected += ListC_ItemSelected;
            activityIndicator.IsRunning = true;
            activityIndicator.IsEnabled = true;
            activityIndicator.BindingContext = this;
            // Binds the indicator's IsVisible to this page's IsBusy, so setting IsBusy anywhere
            // shows or hides the spinner.
            activityIndicator.SetBinding(IsVisibleProperty, "IsBusy");
        }

        private async void ListC_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Clearing the selection below raises ItemSelected again with a null SelectedItem;
            // this check makes that second call do nothing.
            if (((ListView)sender).SelectedItem != null)
            {
                IsBusy = true;
                Customer dentist = (Customer)((ListView)sender).SelectedItem;
                // The selection is cleared only after the modal push completes, so the same row
                // can be tapped again later.
                await Navigation.PushModalAsync(new PomotionDetailServices(dentist));
                ((ListView)sender).SelectedItem = null;
                IsBusy = false;
            }
        }
        public async void Loadist()
        {
            IsBusy = true;
            ManagerUbicationsDoctor api = new ManagerUbicationsDoctor();
            ApiCategoriesNetwork ApiCategoriesManager = new ApiCategoriesNetwork();
            MedicalState State = new MedicalState();
            var res = await api.getUbications();
            var categories = await ApiCategoriesManager.getCategories();
            IEnumerable<ModelViewMedicalState> states = await State.getMedicalState();
           // Only states of the specialist category reach the picker.
           states = states.Where(x => x.categoria == "Médico Especialista");
            // The query is deferred, so pickerEstado.Title is read each time res is enumerated,
            // not here; only rows whose estado equals whatever Title holds then are kept.
            res = res.Where(x => x.categoria.Equals("Médico Especialista") && (x.subCategoria.Equals("Cirujano Dentista") && ((x.estado.Equals(pickerEstado.Title)))));
            res = res.OrderBy(x => x.nombreUbicacion);
            List<ModelViewCategories> categoryList = categories.ToList();
            List<ModelViewMedicalState> stateList = states.ToList();
            pickerEstado.ItemsSource = stateList;
            // Maps each idEmpresa in 0..392 to a logo route, e.g. idEmpresa 17 gets logo_17.jpg;
            // ids outside that range keep their ImageRoute. Since res is deferred, each of the 393
            // passes re-runs the filter and sort.
            for (int i = 0; i <= 392; i++)
            {
                var matches = res.Where(x => x.idEmpresa.Equals(i));
                foreach (var item in matches)
                {
                    if (item.idEmpresa.Equals(i))
                    {
                        item.ImageRoute = "https://media.example/data/tmpuploads/logo_" + i + ".jpg";
                    }
                }
            }
            if (res != null)
            {
                listC.ItemsSource = res;
            }
            IsBusy = false;
        }

        public async void LoadState()
        {
            // SelectedIndex is -1 when no state is chosen, in which case the method does nothing.
            int selectedIndex = pickerEstado.SelectedIndex;
            if (selectedIndex != -1)
            {
                labelState.IsVisible = false;
                listC.IsVisible = false;
                IsBusy = true;
                // Title takes the chosen entry's text, which the filter below compares with each
                // row's estado.
                pickerEstado.Title = pickerEstado.Items[selectedIndex];
                MedicineFilter api = new MedicineFilter();
                MedicalState State = new MedicalState();
                // This path draws rows from getMedicineFilter instead of getUbications, and its
                // states are not filtered by category.
                var res = await api.getMedicineFilter();
                IEnumerable<ModelViewMedicalState> states = await State.getMedicalState();
                for (int i = 0; i <= 392; i++)
                {
                    var matches = res.Where(x => x.idEmpresa.Equals(i));
                    foreach (var item in matches)
                    {
                        if (item.idEmpresa.Equals(i))
                        {
                            item.ImageRoute = "https://media.example/data/tmpuploads/logo_" + i + ".jpg";
                        }
                    }
                }
                IsBusy = true;
                // The query reads pickerEstado.Title, which is cleared to "" a few lines later, so
                // it is run into a list here, while Title still holds the chosen state.
                res = res.Where(x => ((x.categoria == "Médico Especialista" && x.subCategoria.Equals("Cirujano Dentista")) && (x.estado.Equals(pickerEstado.Title))));
                res = res.OrderBy(x => x.nombreUbicacion).ToList();
                // The message is only shown here, never hidden; TapGestureRecognizer_Tapped_2 or a
                // search hides it again.
                if (!res.Any())
                {
                    msjError.IsVisible = true;
                    msjError.Text = "No se encontraron resultados";
                }
                listC.ItemsSource = res;
                listC.IsVisible = true;
                // Setting SelectedIndex to -1 raises SelectedIndexChanged, which hides labelState,
                // so labelState must be made visible after this reset, not before.
                pickerEstado.SelectedIndex = -1;
                pickerEstado.Title = "";
                labelState.IsVisible = true;
                IsBusy = false;
            }
        }
        /// <summary>
        /// Returns to the filter view: panels and arrow1 shown, list, arrow2 and message hidden.
        /// </summary>
        void TapGestureRecognizer_Tapped_2(object sender, EventArgs e)
        {
            stackLayoutLabels.IsVisible = true;
            stackLayoutPickers.IsVisible = true;
            arrow1.IsVisible = true;
            arrow2.IsVisible = false;
            listC.IsVisible = false;
            msjError.IsVisible = false;
        }
        /// <summary>
        /// Closes this page by popping the modal stack.
        /// </summary>
        async void TapGestureRecognizer_Tapped_3(object sender, EventArgs e)
        {
            await Navigation.PopModalAsync();
        }

        /// <summary>
        /// Runs on every text change, and each call fetches on its own, so calls can overlap and
        /// finish in any order.
        /// </summary>
        async void searchBar_TextChanged(object sender, TextChangedEventArgs e)
        {
            stackLayoutLabels.IsVisible = false;
            stackLayoutPickers.IsVisible = false;
            arrow1.IsVisible = false;
            arrow2.IsVisible = true;
            listC.IsVisible = true;
            // Empty or whitespace text restores the full dentist list with no state or name
            // filter.
            if (string.IsNullOrWhiteSpace(e.NewTextValue))
            {
                msjError.IsVisible = false;
                IsBusy = true;
                ManagerUbicationsDoctor api = new ManagerUbicationsDoctor();
                ApiCategoriesNetwork ApiCategoriesManager = new ApiCategoriesNetwork();
                MedicalState State = new MedicalState();
                var res = await api.getUbications();
                var categories = await ApiCategoriesManager.getCategories();
                var states = await State.getMedicalState();
                // A name typed while these fetches ran is searched by its own call, whose list
                // this full list must not replace.
                if (!string.IsNullOrWhiteSpace(searchBar.Text))
                    return;
                List<ModelViewCategories> categoryList = categories.ToList();
                List<ModelViewMedicalState> stateList = states.ToList();
                for (int i = 0; i <= 392; i++)
                {
                    var matches = res.Where(x => x.idEmpresa.Equals(i));
                    foreach (var item in matches)
                    {
                        if (item.idEmpresa.Equals(i))
                        {
                            item.ImageRoute = "https://media.example/data/tmpuploads/logo_" + i + ".jpg";
                        }
                    }
                }
                res = res.Where(x => x.categoria == "Médico Especialista" && x.subCategoria.Equals("Cirujano Dentista"));
                res = res.OrderBy(x => x.nombreUbicacion);

                listC.ItemsSource = res;
                IsBusy = false;
            }
            else
            {
                IsBusy = true;
                ManagerUbicationsDoctor api = new ManagerUbicationsDoctor();
                ApiCategoriesNetwork ApiCategoriesManager = new ApiCategoriesNetwork();
                MedicalState State = new MedicalState();
                var res = await api.getUbications();
                var categories = await ApiCategoriesManager.getCategories();
                var states = await State.getMedicalState();
                List<ModelViewCategories> categoryList = categories.ToList();
                List<ModelViewMedicalState> stateList = states.ToList();
                for (int i = 0; i <= 392; i++)
                {
                    var matches = res.Where(x => x.idEmpresa.Equals(i));
                    foreach (var item in matches)
                    {
                        if (item.idEmpresa.Equals(i))
                        {
                            item.ImageRoute = "https://media.example/data/tmpuploads/logo_" + i + ".jpg";
                        }
                    }
                }
                res = res.Where(x => x.categoria == "Médico Especialista" && x.subCategoria.Equals("Cirujano Dentista"));
                res = res.OrderBy(x => x.nombreUbicacion);
                // Both sides are lowered, so the match ignores case, e.g. "DENT" matches "Clínica
                // Dental". Being deferred, it reads searchBar.Text when Any or listC enumerates
                // res, not when built.
                res = res.Where(x => x.nombreUbicacion.ToLower().Contains(searchBar.Text.ToLower()));
                res = res.OrderBy(x => x.nombreUbicacion);
                // Each keystroke re-fetches all three sources; a full list that finishes last no
                // longer overwrites this one.
                if (!res.Any())
                {
                    msjError.IsVisible = true;
                    msjError.Text = "No se encontraron resultados";
                }
                else
                {
                    msjError.IsVisible = false;
                }
                listC.ItemsSource = res;
                IsBusy = false;
            }
        }

        private void Button_Clicked(object sender, EventArgs e)
        {
            
        }
        /// <summary>
        /// Hides labelState on any index change, including the reset to -1 in LoadState.
        /// </summary>
        void pickerEstado_SelectedIndexChanged(object sender, EventArgs e)
        {
            labelState.IsVisible = false;
        }

        /// <summary>
        /// Moves the indicator down 40 units and centers it, switches to the list view, then runs
        /// LoadState only when a state is chosen; with none, the current list stays. LoadState is
        /// async void and is not awaited.
        /// </summary>
        void Button_Clicked_1(object sender, EventArgs e)
        {
            activityIndicator.TranslationY = 40;
            activityIndicator.VerticalOptions = LayoutOptions.CenterAndExpand;
            stackLayoutLabels.IsVisible = false;
            stackLayoutPickers.IsVisible = false;
            arrow1.IsVisible = false;
            arrow2.IsVisible = true;
            listC.IsVisible = true;
            int selectedIndex = pickerEstado.SelectedIndex;
            if (selectedIndex != -1)
            {
                LoadState();
            }
        }
    }
}

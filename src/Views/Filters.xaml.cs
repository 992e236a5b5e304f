/*
 * Lets the user narrow a list of Customer records with category, subcategory, state and
 * municipality pickers, or search it by trade name. Loadist fills the category and state pickers
 * when the page is built. Choosing a category or a state then loads the matching subcategory or
 * municipality picker. The search button checks which pickers have a selection and calls one Load
 * method. That method fetches the records again, gives each a logo route from idEmpresa, filters
 * them by the picker titles and binds the result to listC, while the page's IsBusy drives the
 * activity indicator and msjError reports empty results.
 */
using ZensaNex.CydeLio.App.Class;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZensaNex.CydeLio.App.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Filters : ContentPage
    {
        List<ViewModelImages> Images { get; set; }
        List<Customer> CustomerItems = new List<Customer>();
        List<Customer> newList = new List<Customer>();
        List<ModelViewCategories> listCategories = new List<ModelViewCategories>();

        public Filters()
        {
            InitializeComponent();
            // Loadist is async void, so the constructor carries on once its first await yields,
            // and the pickers are filled only when the fetches complete.
            Loadist();
            listC.ItemSelected += ListC_ItemSelected;
            activityIndicator.IsRunning = true;
            activityIndicator.IsEnabled = true;
            // The indicator gets its own BindingContext so that its IsBusy binding stays on the
            // page after the page's BindingContext is replaced below. An explicitly set context is
            // not overwritten by inheritance.
            activityIndicator.BindingContext = this;
            // IsBusy is the page's own bindable IsBusy property, so each IsBusy assignment in the
            // methods below shows or hides the indicator.
            activityIndicator.SetBinding(ActivityIndicator.IsVisibleProperty, "IsBusy");

            // Controls that inherit their context bind to a fresh ModelViewCategories rather than
            // to this page.
            BindingContext = new ModelViewCategories();

        }

        /// <summary>
        /// Opens the tapped Customer in PromotionsDetails and then clears the selection. Clearing
        /// raises ItemSelected again with no item, which the null check ignores, and it lets the
        /// same row be chosen a second time.
        /// </summary>
        private async void ListC_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            //If listview receives the item
            if (listC.SelectedItem != null)
            {
                IsBusy = true;
                var item = (Customer)listC.SelectedItem;
                // The selection is cleared only after the modal push has completed.
                await Navigation.PushModalAsync(new PromotionsDetails(item));
                listC.SelectedItem = null;
                IsBusy = false;
            }
        }

        /// <summary>
        /// Builds Images with one entry for each number from 1 to 143, so the first entry is
        /// logo_1.jpg and the last is logo_143.jpg.
        /// </summary>
        public void LoadImages()
        {
            Images = new List<ViewModelImages>();
            for (int i = 1; i <= 143; i++)
            {
                ViewModelImages image = new ViewModelImages();
                image.Image = "logo_"+i+".jpg";
                Images.Add(image);
            }
        }

        /// <summary>
        /// Fills the category and state pickers when the page starts, running the three fetches one
        /// after another. The location list is fetched only to set its logo routes and is not bound
        /// to listC here.
        /// </summary>
        public async void Loadist()
        {
            
            IsBusy = true;

            var manager = new ManagerUbications();
            var apiCategories = new ApiCategories();
            var State = new StateProvider();

            var ubications = await manager.getUbications() ?? Enumerable.Empty<Customer>();
            var categories = await apiCategories.getCategories();
            // States come from StateProvider here, while the filter methods fetch them from State.
            IEnumerable<ModelViewStateProvider> states = await State.getStateProvider();
            List<ModelViewCategories> resultCategories = categories.ToList();

            foreach (var item in ubications)
            {
                // Each logo route ends in logo_ followed by idEmpresa and .jpg, so idEmpresa 12
                // gives a route ending in logo_12.jpg. Every Load method below builds its routes
                // the same way.
                item.ImageRoute = "https://benefits-portal.example/data/tmpuploads/logo_" + item.idEmpresa + ".jpg";
            }

            // A null location result was replaced by an empty one above, so the pickers are
            // always populated.
            if (ubications != null)
            {
                pickerCategories.ItemsSource = resultCategories;
                pickerEstado.ItemsSource = states.ToList();
            }
            IsBusy = false;
        }

        /// <summary>
        /// Shows every Customer sorted by nombreUbicacion. The search button calls it when no
        /// picker has a selection.
        /// </summary>
        public async void LoadList()
        {

            IsBusy = true;

            var manager = new ManagerUbications();
            var ubications = await manager.getUbications() ?? Enumerable.Empty<Customer>();
            foreach (var item in ubications)
            {
                item.ImageRoute = "https://benefits-portal.example/data/tmpuploads/logo_" + item.idEmpresa + ".jpg";
            }
            if (ubications != null)
            {
                // OrderBy is deferred, so the sort runs when listC enumerates its ItemsSource.
                listC.ItemsSource = ubications.OrderBy(x => x.nombreUbicacion);
                listC.IsVisible = true;
            }
            IsBusy = false;

        }

        /// <summary>
        /// Filters by subcategory alone. The search button calls it when category and subcategory
        /// are set and state and municipality are not, and both indexes are checked again here, so
        /// it does nothing if either picker is unset.
        /// </summary>
        public async void LoadSubCategories()
        {
            int selectedIndexSubCategories = pickerSubCategories.SelectedIndex;
            int selectedIndexCategories = pickerCategories.SelectedIndex;

            if (selectedIndexSubCategories != -1 && selectedIndexCategories != -1 )
            {

                listC.IsVisible = false;
                IsBusy = true;

                // The chosen display text is stored in Title, and the filter below compares
                // records against Title rather than against the index.
                pickerSubCategories.Title = pickerSubCategories.Items[selectedIndexSubCategories];
                var manager = new ManagerUbications();

                var apiCategories = new ApiCategories();
                var State = new State();

                var ubications = await manager.getUbications() ?? Enumerable.Empty<Customer>();
                var categories = await apiCategories.getCategories();
                var states = await State.getState();

                List<ModelViewCategories> resultCategories = categories.ToList();
                List<ModelViewState> resultState = states.ToList();


                foreach (var item in ubications)
                {
                    item.ImageRoute = "https://benefits-portal.example/data/tmpuploads/logo_" + item.idEmpresa + ".jpg";
                }

                // Uses an exact Equals on subCategoria, so a record whose subcategory differs only
                // in letter case is left out.
                ubications = ubications.Where(x => x.subCategoria.Equals(pickerSubCategories.Title));

                // Any enumerates the deferred query, and listC enumerates it again, so the filter
                // runs twice. An empty result shows msjError but still binds the empty list.
                if(!ubications.Any()){

                    msjError.IsVisible = true;
                    msjError.Text = "No se encontraron resultados";

                }

                listC.ItemsSource = ubications;
                listC.IsVisible = true;
                IsBusy = false;
            }
            
        }

        /// <summary>
        /// Filters by category and state, taking its data from ManagerUbicationsFilters. It is
        /// called when both are set and subcategory and municipality are not.
        /// </summary>
        public async void LoadCategoriesAndState() {

            int selectedIndexCategories = pickerCategories.SelectedIndex;
            int selectedIndexEstado = pickerEstado.SelectedIndex;

            if (selectedIndexCategories != -1 && selectedIndexEstado != -1)
            {
                labelState.IsVisible = false;
                listC.IsVisible = false;
                IsBusy = true;

                pickerCategories.Title = pickerCategories.Items[selectedIndexCategories];
                pickerEstado.Title = pickerEstado.Items[selectedIndexEstado];

                var manager = new ManagerUbicationsFilters();
                // The data comes from ManagerUbicationsFilters rather than ManagerUbications.
                var ubications = await manager.getFilters();

                foreach (var item in ubications)
                {
                    item.ImageRoute = "https://benefits-portal.example/data/tmpuploads/logo_" + item.idEmpresa + ".jpg";
                }

                // Where is deferred, so the lambda reads the picker titles when the list
                // enumerates ubications, not here. Changing a title after this point changes what the
                // list shows.
                ubications = ubications.Where(x => x.categoria.Equals(pickerCategories.Title) && x.estado.Equals(pickerEstado.Title));

                if (!ubications.Any())
                {

                    msjError.IsVisible = true;
                    msjError.Text = "No se encontraron resultados";

                }

                listC.ItemsSource = ubications;
                listC.IsVisible = true;
                IsBusy = false;

            }

        }

        /// <summary>
        /// Keeps records whose category, state and subcategory all equal the picker titles exactly.
        /// It is called when those three are set and municipality is not.
        /// </summary>
        public async void LoadCategoriesStateAndSubCategories()
        {
            int selectedIndexCategories = pickerCategories.SelectedIndex;
            int selectedIndexEstado = pickerEstado.SelectedIndex;
            int selectedIndexSubCategories = pickerSubCategories.SelectedIndex;

            if (selectedIndexCategories != -1 && selectedIndexEstado != -1 && selectedIndexSubCategories != -1)
            {
                labelState.IsVisible = false;
                listC.IsVisible = false;
                IsBusy = true;

                pickerCategories.Title = pickerCategories.Items[selectedIndexCategories];
                pickerEstado.Title = pickerEstado.Items[selectedIndexEstado];
                pickerSubCategories.Title = pickerSubCategories.Items[selectedIndexSubCategories];

                var manager = new ManagerUbicationsFilters();
                var apiCategories = new ApiCategories();
                var State = new State();

                var ubications = await manager.getFilters();
                var categories = await apiCategories.getCategories();
                var states = await State.getState();

                List<ModelViewCategories> resultCategories = categories.ToList();
                List<ModelViewState> resultState = states.ToList();

                foreach (var item in ubications)
                {
                    item.ImageRoute = "https://benefits-portal.example/data/tmpuploads/logo_" + item.idEmpresa + ".jpg";
                }

                ubications = ubications.Where(x => x.categoria.Equals(pickerCategories.Title) && x.estado.Equals(pickerEstado.Title) && x.subCategoria.Equals(pickerSubCategories.Title));

                if (!ubications.Any())
                {

                    msjError.IsVisible = true;
                    msjError.Text = "No se encontraron resultados";

                }

                listC.ItemsSource = ubications;
                listC.IsVisible = true;
                IsBusy = false;

            }
            
        }

        /// <summary>
        /// Filters by category alone using ManagerUbications. It is called when only the category
        /// picker has a selection.
        /// </summary>
        public async void LoadCategories()
        {
            int selectedIndexCategories = pickerCategories.SelectedIndex;

            if (selectedIndexCategories != -1) {
                listC.IsVisible = false;
                IsBusy = true;

                pickerCategories.Title = pickerCategories.Items[selectedIndexCategories];

                var manager = new ManagerUbications();
                var ubications = await manager.getUbications() ?? Enumerable.Empty<Customer>();

                foreach (var item in ubications)
                {
                    item.ImageRoute = "https://benefits-portal.example/data/tmpuploads/logo_" + item.idEmpresa + ".jpg";
                }

                // For example, with the category picker showing Automotriz, only records whose
                // categoria is exactly Automotriz remain.
                ubications = ubications.Where(x => x.categoria.Equals(pickerCategories.Title));

                if (!ubications.Any())
                {

                    msjError.IsVisible = true;
                    msjError.Text = "No se encontraron resultados";

                }

                listC.ItemsSource = ubications;
                listC.IsVisible = true;
                IsBusy = false;
            }
            
        }


        /// <summary>
        /// Filters by state alone, taking its data from ManagerUbicationsStateFilters. It is called
        /// when only the state picker has a selection.
        /// </summary>
        public async void ProvidersLoadState()
        {

            int selectedIndexEstado = pickerEstado.SelectedIndex;

            if (selectedIndexEstado != -1) {
                labelState.IsVisible = false;
                listC.IsVisible = false;
                IsBusy = true;

                pickerEstado.Title = pickerEstado.Items[selectedIndexEstado];

                var manager = new ManagerUbicationsStateFilters();
                var ubications = await manager.getFilters();

                foreach (var item in ubications)
                {
                    item.ImageRoute = "https://benefits-portal.example/data/tmpuploads/logo_" + item.idEmpresa + ".jpg";
                }

                ubications = ubications.Where(x => x.estado.Equals(pickerEstado.Title));

                if (!ubications.Any())
                {

                    msjError.IsVisible = true;
                    msjError.Text = "No se encontraron resultados";

                }

                listC.ItemsSource = ubications;
                listC.IsVisible = true;
                IsBusy = false;
            }
            
        }

        void TapGestureRecognizer_Tapped_1(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Hides the municipality prompt label once a municipality is picked.
        /// </summary>
        void pickerMunicipality_SelectedIndexChanged(object sender, EventArgs e)
        {
            labelMunicipality.IsVisible = false;
        }

        /// <summary>
        /// Reloads the subcategory picker for the chosen category. All subcategories are fetched,
        /// then only those with the idCategoria written for that category title are kept. A title
        /// that matches none of the checks leaves the subcategory picker unchanged.
        /// </summary>
        async void pickerCategories_SelectedIndexChanged(object sender, EventArgs e)
        {
            labelCategory.IsVisible = false;

            Picker headerPicker = (Picker)sender;
            int selectedIndex = headerPicker.SelectedIndex;
            if (selectedIndex != -1)
            {
                SubCategoria Subcategoria = new SubCategoria();
                var subCategories = await Subcategoria.getSubCategoria();
                List<ModelViewSubCategorie> resultSubcategory = subCategories.ToList();

                // The checks below compare against this Title, so the text must match a category
                // name exactly, accents and letter case included.
                pickerCategories.Title = headerPicker.Items[selectedIndex];
                if (pickerCategories.Title == "Alimentos y Bebidas")
                {
                    resultSubcategory = resultSubcategory.Where(x => x.idCategoria == 1).ToList();
                    pickerSubCategories.ItemsSource = resultSubcategory;
                    labelSubcategory.IsVisible = true;
                    // Clearing Title removes any subcategory text left from an earlier choice.
                    pickerSubCategories.Title = "";
                }
                if (pickerCategories.Title == "Automotriz")
                {
                    resultSubcategory = resultSubcategory.Where(x => x.idCategoria == 2).ToList();
                    pickerSubCategories.ItemsSource = resultSubcategory;
                    labelSubcategory.IsVisible = true;
                    pickerSubCategories.Title = "";
                }
                if (pickerCategories.Title == "Comercios")
                {
                    resultSubcategory = resultSubcategory.Where(x => x.idCategoria == 3).ToList();
                    // For Comercios the entry with idSubcategoria 2 is also removed before
                    // binding, and Entretenimiento below does the same with 8.
                    pickerSubCategories.ItemsSource = resultSubcategory.Where(x => x.idSubcategoria != 2).ToList();
                    labelSubcategory.IsVisible = true;
                    pickerSubCategories.Title = "";
                }
                if (pickerCategories.Title == "Cultura y Arte")
                {
                    resultSubcategory = resultSubcategory.Where(x => x.idCategoria == 4).ToList();
                    pickerSubCategories.ItemsSource = resultSubcategory;
                    labelSubcategory.IsVisible = true;
                    pickerSubCategories.Title = "";
                }
                if (pickerCategories.Title == "Educación")
                {
                    resultSubcategory = resultSubcategory.Where(x => x.idCategoria == 5).ToList();
                    pickerSubCategories.ItemsSource = resultSubcategory;
                    labelSubcategory.IsVisible = true;
                    pickerSubCategories.Title = "";
                }
                if (pickerCategories.Title == "Entretenimiento")
                {
                    resultSubcategory = resultSubcategory.Where(x => x.idCategoria == 6).ToList();
                    pickerSubCategories.ItemsSource = resultSubcategory.Where(x => x.idSubcategoria != 8).ToList();
                    labelSubcategory.IsVisible = true;
                    pickerSubCategories.Title = "";
                }
                if (pickerCategories.Title == "Fitness")
                {
                    resultSubcategory = resultSubcategory.Where(x => x.idCategoria == 7).ToList();
                    pickerSubCategories.ItemsSource = resultSubcategory;
                    labelSubcategory.IsVisible = true;
                    pickerSubCategories.Title = "";
                }
                if (pickerCategories.Title == "Salud y Belleza")
                {
                    // For example, Salud y Belleza keeps only the subcategories with idCategoria
                    // 11.
                    resultSubcategory = resultSubcategory.Where(x => x.idCategoria == 11).ToList();
                    pickerSubCategories.ItemsSource = resultSubcategory;
                    labelSubcategory.IsVisible = true;
                    pickerSubCategories.Title = "";
                }
                if (pickerCategories.Title == "Transporte")
                {
                    resultSubcategory = resultSubcategory.Where(x => x.idCategoria == 12).ToList();
                    pickerSubCategories.ItemsSource = resultSubcategory;
                    labelSubcategory.IsVisible = true;
                    pickerSubCategories.Title = "";
                }
                if (pickerCategories.Title == "Viajes")
                {
                    resultSubcategory = resultSubcategory.Where(x => x.idCategoria == 13).ToList();
                    pickerSubCategories.ItemsSource = resultSubcategory;
                    labelSubcategory.IsVisible = true;
                    pickerSubCategories.Title = "";
                }
                if (pickerCategories.Title == "Servicios")
                {
                    resultSubcategory = resultSubcategory.Where(x => x.idCategoria == 14).ToList();
                    pickerSubCategories.ItemsSource = resultSubcategory;
                    labelSubcategory.IsVisible = true;
                    pickerSubCategories.Title = "";
                }
            }
        }

        /// <summary>
        /// Runs on every text change. It first collapses the filter panel and shows the list, then
        /// loads either all records, when the text is empty or whitespace, or only those whose
        /// nombreComercial contains the text.
        /// </summary>
        async void searchBar_TextChanged(object sender, TextChangedEventArgs e)
        {
            
            stackLayoutLabels.IsVisible = false;
            stackLayoutPickers.IsVisible = false;
            arrow1.IsVisible = false;
            arrow2.IsVisible = true;
            listC.IsVisible = true;

            try {

                if (string.IsNullOrWhiteSpace(e.NewTextValue))
                {

                    msjError.IsVisible = false;
                    IsBusy = true;

                    var manager = new ManagerUbications();
                    var ubications = await manager.getUbications() ?? Enumerable.Empty<Customer>();

                    // A name typed while this fetch ran is searched by its own call, whose list
                    // this full list must not replace.
                    if (!string.IsNullOrWhiteSpace(searchBar.Text))
                        return;

                    // Sets logo routes by looping i from 0 to 392 and matching idEmpresa to i with
                    // Equals. A record whose idEmpresa equals no value in that range is given no
                    // route here.
                    for (int i = 0; i <= 392; i++) {

                        var matches = ubications.Where(x => x.idEmpresa.Equals(i));

                        foreach (var item in matches) {

                            if (item.idEmpresa.Equals(i)){

                                item.ImageRoute = "https://benefits-portal.example/data/tmpuploads/logo_" + i + ".jpg";

                            }   
                        }  
                    }  

                    // The full list can still be empty, for example when the fetch returned null
                    // and ?? replaced it with an empty sequence.
                    if (!ubications.Any()){

                        msjError.IsVisible = true;
                        msjError.Text = "No se encontraron resultados";

                    } 

                    listC.ItemsSource = ubications;

                    IsBusy = false;

                    return;

                }
                else {

                    IsBusy = true;

                    var manager = new ManagerUbications();
                    var ubications = await manager.getUbications() ?? Enumerable.Empty<Customer>();

                    foreach (var item in ubications)
                    {
                        item.ImageRoute = "https://benefits-portal.example/data/tmpuploads/logo_" + item.idEmpresa + ".jpg";
                    }

                    msjError.IsVisible = false;
                    // The match ignores letter case because both sides are lowered, so typing azu
                    // matches a nombreComercial of Casa Azul. searchBar.Text is read when the
                    // deferred query is enumerated, not on this line.
                    ubications = ubications.Where(x => x.nombreComercial.ToLower().Contains(searchBar.Text.ToLower()));

                    
                    if (!ubications.Any())
                    {

                        msjError.IsVisible = true;
                        msjError.Text = "No se encontraron resultados";

                    }

                    listC.ItemsSource = ubications;

                    IsBusy = false;
                }
            }
            catch (Exception) {
                // Any exception inside the try, including a failed fetch or one thrown while Any
                // evaluates the filter, clears IsBusy and shows an alert instead of escaping this
                // async void handler.
                IsBusy = false;
                await DisplayAlert("Error", "No se pudo comunicar con el servidor, intentalo más tarde.", "Aceptar");
            }
           
        }

        /// <summary>
        /// Filters by state exactly and by subcategory and municipality ignoring letter case; the
        /// category title is set on its picker but is not part of the filter. No index is checked
        /// for -1, so all four pickers must have a selection, which the search button ensures
        /// before calling it.
        /// </summary>
        public async void LoadCategoriesSubMunicipalityAndState(){

            int selectedIndexCategories = pickerCategories.SelectedIndex;
            int selectedIndexEstado = pickerEstado.SelectedIndex;
            int selectedIndexSubCategories = pickerSubCategories.SelectedIndex;
            int selectedIndexMunicipality = pickerMunicipality.SelectedIndex;
           
            labelState.IsVisible = false;
            listC.IsVisible = false;

            IsBusy = true;

            pickerCategories.Title = pickerCategories.Items[selectedIndexCategories];
            pickerEstado.Title = pickerEstado.Items[selectedIndexEstado];
            pickerSubCategories.Title = pickerSubCategories.Items[selectedIndexSubCategories];
            pickerMunicipality.Title = pickerMunicipality.Items[selectedIndexMunicipality];

            var manager = new ManagerUbicationsFilters();
            var ubications = await manager.getFilters();

            foreach (var item in ubications)
            {
                item.ImageRoute = "https://benefits-portal.example/data/tmpuploads/logo_" + item.idEmpresa + ".jpg";
            }

            ubications = ubications.Where(x => x.estado.Equals(pickerEstado.Title) && x.subCategoria.ToLower().Equals(pickerSubCategories.Title.ToLower()) && x.municipio.ToLower().Equals(pickerMunicipality.Title.ToLower()));
            
            // IsBusy is cleared before the result check. When nothing matches, listC stays hidden
            // and keeps its previous ItemsSource, and only msjError is shown.
            IsBusy = false;

            if (!ubications.Any())
            {

                msjError.IsVisible = true;
                msjError.Text = "No se encontraron resultados";

            }
            else {

                listC.ItemsSource = ubications;
                listC.IsVisible = true;
                IsBusy = false;

            }

        }

        /// <summary>
        /// Filters by category and state exactly and by municipality ignoring letter case. No index
        /// is checked, so all three pickers must have a selection before the call.
        /// </summary>
        public async void LoadCategoriesMunicipalityAndState()
        {
            int selectedIndexMunicipality = pickerMunicipality.SelectedIndex;
            int selectedIndexCategories = pickerCategories.SelectedIndex;
            int selectedIndexEstado = pickerEstado.SelectedIndex;

            labelState.IsVisible = false;
            listC.IsVisible = false;

            IsBusy = true;

            pickerMunicipality.Title = pickerMunicipality.Items[selectedIndexMunicipality];
            pickerCategories.Title = pickerCategories.Items[selectedIndexCategories];
            pickerEstado.Title = pickerEstado.Items[selectedIndexEstado];


            var manager = new ManagerUbicationsFilters();
            var ubications = await manager.getFilters();

            foreach (var item in ubications)
            {
                item.ImageRoute = "https://benefits-portal.example/data/tmpuploads/logo_" + item.idEmpresa + ".jpg";
            }

            ubications = ubications.Where(x => x.categoria.Equals(pickerCategories.Title) && x.estado.Equals(pickerEstado.Title) && x.municipio.ToLower().Equals(pickerMunicipality.Title.ToLower()));

            if (!ubications.Any())
            {

                msjError.IsVisible = true;
                msjError.Text = "No se encontraron resultados";

            }

            listC.ItemsSource = ubications;
            listC.IsVisible = true;
            IsBusy = false;
        }

        /// <summary>
        /// Filters by state and municipality with ==, which is case-sensitive, unlike the lowered
        /// municipality match in the two methods above. Both indexes must be set before the call.
        /// </summary>
        public async void LoadMunicipalityAndState() {

            int selectedIndexMunicipality = pickerMunicipality.SelectedIndex;
            int selectedIndexEstado = pickerEstado.SelectedIndex;

            pickerMunicipality.Title = pickerMunicipality.Items[selectedIndexMunicipality];
            pickerEstado.Title = pickerEstado.Items[selectedIndexEstado];

            listC.IsVisible = false;
            IsBusy = true;

            var manager = new ManagerUbicationsFilters();
            var ubications = await manager.getFilters();

            foreach (var item in ubications)
            {
                item.ImageRoute = "https://benefits-portal.example/data/tmpuploads/logo_" + item.idEmpresa + ".jpg";
            }

            ubications = ubications.Where(x => x.estado == pickerEstado.Title && x.municipio == pickerMunicipality.Title);

            // When nothing matches, listC stays hidden with its old items; otherwise the new list
            // is bound and shown.
            if (!ubications.Any())
            {

                msjError.IsVisible = true;
                msjError.Text = "No se encontraron resultados";

            }
            else {

                listC.ItemsSource = ubications;
                listC.IsVisible = true;

            }

            IsBusy = false;

        }

        /// <summary>
        /// Reopens the filter panel by reversing the visibility changes that the search bar and
        /// search button make, and also hides the list and the error message.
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

        async void TapGestureRecognizer_Tapped_3(object sender, EventArgs e)
        {
            // Pops the top page of the modal navigation stack.
            await Navigation.PopModalAsync();
        }

        void Button_Clicked(object sender, EventArgs e)
        {
            labelState.IsVisible = false;
        }

        /// <summary>
        /// Reloads the municipality picker for the chosen state. All municipalities are fetched and
        /// kept only when their estado equals the state title ignoring letter case, and the
        /// municipality title is cleared so no earlier choice shows.
        /// </summary>
        async void pickerEstado_SelectedIndexChanged(object sender, EventArgs e)
        {
            labelState.IsVisible = false;

            var Municipality = new Municipality();
            IEnumerable<ModelViewMunicipality> municipalities = await Municipality.getMunicipality();
            // The index is read after the await, so any change made while the fetch ran is the one
            // used.
            int selectedIndex = pickerEstado.SelectedIndex;
            pickerEstado.Title = pickerEstado.Items[selectedIndex];
            List<ModelViewMunicipality> resultMunicipality = municipalities.Where(x => x.estado.ToLower().Equals(pickerEstado.Title.ToLower())).ToList();
            pickerMunicipality.ItemsSource = resultMunicipality;
            labelMunicipality.IsVisible = true;
            pickerMunicipality.Title = "";
        }

        void pickerSubCategories_SelectedIndexChanged(object sender, EventArgs e)
        {
            labelSubcategory.IsVisible = false;
        }

        /// <summary>
        /// Handles the search button: it collapses the filters, shows the list, and then picks one
        /// Load method based on which of the state, municipality, category and subcategory pickers
        /// have a selection, where -1 means none.
        /// </summary>
        void Button_Clicked_1(object sender, EventArgs e)
        {

            // Moves the indicator 40 units down and centres it vertically for the list view that
            // follows.
            activityIndicator.TranslationY = 40;
            activityIndicator.VerticalOptions = LayoutOptions.CenterAndExpand;

            stackLayoutLabels.IsVisible = false;
            stackLayoutPickers.IsVisible = false;
            arrow1.IsVisible = false;
            arrow2.IsVisible = true;
            listC.IsVisible = true;

            int selectedIndexEstado = pickerEstado.SelectedIndex;
            int selectedIndexMunicipality = pickerMunicipality.SelectedIndex;
            int selectedIndexCategories = pickerCategories.SelectedIndex;
            int selectedIndexSubCategories = pickerSubCategories.SelectedIndex;

            // The conditions exclude each other, so at most one Load method starts. For example,
            // with state and category chosen and subcategory and municipality at -1, only the
            // LoadCategoriesAndState branch matches.
            if (selectedIndexEstado != -1 && selectedIndexSubCategories != -1 && selectedIndexCategories != -1 && selectedIndexMunicipality.Equals(-1))
            {
                // Each Load method is async void, so this handler returns before any results
                // arrive.
                LoadCategoriesStateAndSubCategories();
            }

            if (selectedIndexEstado != -1 && selectedIndexSubCategories != -1 && selectedIndexCategories != -1 && selectedIndexMunicipality != -1)
            {
                LoadCategoriesSubMunicipalityAndState();
            }

            if (selectedIndexEstado != -1 && selectedIndexCategories != -1 && selectedIndexSubCategories.Equals(-1) && selectedIndexMunicipality.Equals(-1))
            {
                LoadCategoriesAndState();
            }

            if (selectedIndexEstado != -1 && selectedIndexCategories != -1 && selectedIndexMunicipality != -1 && selectedIndexSubCategories.Equals(-1))
            {
                LoadCategoriesMunicipalityAndState();
            }
            if (selectedIndexSubCategories != -1 && selectedIndexCategories != -1 && selectedIndexEstado.Equals(-1) && selectedIndexMunicipality.Equals(-1))
            {
                LoadSubCategories();
            }

            if (selectedIndexSubCategories.Equals(-1) && selectedIndexCategories != -1 && selectedIndexEstado.Equals(-1) && selectedIndexMunicipality.Equals(-1))
            {
                LoadCategories();
            }

            if (selectedIndexSubCategories.Equals(-1) && selectedIndexCategories.Equals(-1) && selectedIndexEstado != -1 && selectedIndexMunicipality.Equals(-1))
            {
                ProvidersLoadState();

            }

            // A combination with no branch of its own, such as a municipality chosen without a
            // state, starts no load and leaves the list as it was.
            if (selectedIndexSubCategories.Equals(-1) && selectedIndexCategories.Equals(-1) && selectedIndexEstado.Equals(-1) && selectedIndexMunicipality.Equals(-1))
            {
                LoadList();
            }

            if (selectedIndexSubCategories.Equals(-1) && selectedIndexCategories.Equals(-1) && selectedIndexEstado != -1 && selectedIndexMunicipality != -1)
            {
                LoadMunicipalityAndState();

            }


        }
    }
}

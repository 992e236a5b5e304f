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

        /// <summary>
        /// Loading starts before the ItemSelected hookup and before the indicator binding. Loadist
        /// is async void, so the constructor continues at its first await.
        /// </summary>
        public Filters()
        {
            InitializeComponent();
            Loadist();
            listC.ItemSelected += ListC_ItemSelected;
            activityIndicator.IsRunning = true;
            activityIndicator.IsEnabled = true;
            // The indicator gets this page as its own binding context, so IsVisible follows the
            // page's IsBusy. Replacing the page BindingContext below doesn't affect it.
            activityIndicator.BindingContext = this;
            activityIndicator.SetBinding(ActivityIndicator.IsVisibleProperty, "IsBusy");

            BindingContext = new ModelViewCategories();

        }

        /// <summary>
        /// ItemSelected also fires when the selection is cleared, hence the null check before the
        /// cast.
        /// </summary>
        private async void ListC_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            //If listview receives the item
            if (listC.SelectedItem != null)
            {
                IsBusy = true;
                var item = (Customer)listC.SelectedItem;
                // IsBusy is cleared only once the modal page has been pushed.
                await Navigation.PushModalAsync(new PromotionsDetails(item));
                listC.SelectedItem = null;
                IsBusy = false;
            }
        }

        /// <summary>
        /// This builds file names logo_1.jpg through logo_143.jpg, so 143 entries.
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
        /// This fills the category and state pickers. The business list is fetched but not shown.
        /// </summary>
        public async void Loadist()
        {
            
            IsBusy = true;

            var manager = new ManagerUbications();
            var manager3 = new ApiCategories();
            var State = new StateProvider();

            var res2 = await manager.getUbications() ?? Enumerable.Empty<Customer>();
            var res3 = await manager3.getCategories();
            var re7 = await State.getStateProvider();
            IEnumerable<ModelViewStateProvider> re = re7;
            List<ModelViewCategories> resultSubcategory = res3.ToList();

            foreach (var item in res2)
            {
                // A logo URL is built from the business id. For example, idEmpresa 25 gives
                // ".../logo_25.jpg".
                item.ImageRoute = "https://benefits-portal.example/data/tmpuploads/logo_" + item.idEmpresa + ".jpg";
            }

            // A null location result was replaced by an empty one above, so the pickers are
            // always populated.
            if (res2 != null)
            {
                pickerCategories.ItemsSource = resultSubcategory;
                pickerEstado.ItemsSource = re.ToList();
            }
            IsBusy = false;
        }

        public async void LoadList()
        {

            IsBusy = true;

            var manager = new ManagerUbications();
            var res2 = await manager.getUbications() ?? Enumerable.Empty<Customer>();
            foreach (var item in res2)
            {
                item.ImageRoute = "https://benefits-portal.example/data/tmpuploads/logo_" + item.idEmpresa + ".jpg";
            }
            if (res2 != null)
            {
                // The full list is sorted by nombreUbicacion, while the filtered loaders keep the
                // service order.
                listC.ItemsSource = res2.OrderBy(x => x.nombreUbicacion);
                listC.IsVisible = true;
            }
            IsBusy = false;

        }

        public async void LoadSubCategories()
        {
            Picker headerPicker = (Picker)pickerSubCategories;
            int selectedIndexPicker = headerPicker.SelectedIndex;
            Picker headerPicker2 = (Picker)pickerCategories;
            int selectedIndexPicker2 = headerPicker2.SelectedIndex;

            // Both a subcategory and a category must be selected. Otherwise this method does
            // nothing and the busy state is untouched.
            if (selectedIndexPicker != -1 && selectedIndexPicker2 != -1 )
            {

                listC.IsVisible = false;
                IsBusy = true;

                pickerSubCategories.Title = headerPicker.Items[selectedIndexPicker];
                var manager = new ManagerUbications();

                var manager3 = new ApiCategories();
                var State = new State();

                var res2 = await manager.getUbications() ?? Enumerable.Empty<Customer>();
                var res3 = await manager3.getCategories();
                var res6 = await State.getState();

                List<ModelViewCategories> resultSubcategory = res3.ToList();
                List<ModelViewState> resultState = res6.ToList();


                foreach (var item in res2)
                {
                    item.ImageRoute = "https://benefits-portal.example/data/tmpuploads/logo_" + item.idEmpresa + ".jpg";
                }

                // Matching on subcategory uses exact, case-sensitive string equality against the
                // picker title.
                res2 = res2.Where(x => x.subCategoria.Equals(pickerSubCategories.Title));

                // On an empty result the message is shown, but the empty sequence is still bound
                // and the list made visible.
                if(!res2.Any()){

                    msjError.IsVisible = true;
                    msjError.Text = "No se encontraron resultados";

                }

                listC.ItemsSource = res2;
                listC.IsVisible = true;
                IsBusy = false;
            }
            
        }

        public async void LoadCategoriesAndState() {

            Picker headerPicker = (Picker)pickerCategories;
            int selectedIndexPicker = headerPicker.SelectedIndex;
            Picker headerPicker2 = (Picker)pickerEstado;
            int selectedIndexPicker2 = headerPicker2.SelectedIndex;

            if (selectedIndexPicker != -1 && selectedIndexPicker2 != -1)
            {
                labelState.IsVisible = false;
                listC.IsVisible = false;
                IsBusy = true;

                // Every filter below compares against the picker Title, not the selected item. The
                // titles must be copied from Items[SelectedIndex] before the Where runs.
                pickerCategories.Title = headerPicker.Items[selectedIndexPicker];
                pickerEstado.Title = headerPicker2.Items[selectedIndexPicker2];

                var manager = new ManagerUbicationsFilters();
                var res2 = await manager.getFilters();

                foreach (var item in res2)
                {
                    item.ImageRoute = "https://benefits-portal.example/data/tmpuploads/logo_" + item.idEmpresa + ".jpg";
                }

                // Where is deferred, so the lambda reads the picker titles when the list
                // enumerates res2, not here. Changing a title after this point changes what the
                // list shows.
                res2 = res2.Where(x => x.categoria.Equals(pickerCategories.Title) && x.estado.Equals(pickerEstado.Title));

                if (!res2.Any())
                {

                    msjError.IsVisible = true;
                    msjError.Text = "No se encontraron resultados";

                }

                listC.ItemsSource = res2;
                listC.IsVisible = true;
                IsBusy = false;

            }

        }

        public async void LoadCategoriesStateAndSubCategories()
        {
            Picker headerPicker = (Picker)pickerCategories;
            int selectedIndexPicker = headerPicker.SelectedIndex;
            Picker headerPicker2 = (Picker)pickerEstado;
            int selectedIndexPicker2 = headerPicker2.SelectedIndex;
            Picker headerPicker3 = (Picker)pickerSubCategories;
            int selectedIndexPicker3 = headerPicker3.SelectedIndex;

            if (selectedIndexPicker != -1 && selectedIndexPicker2 != -1 && selectedIndexPicker3 != -1)
            {
                labelState.IsVisible = false;
                listC.IsVisible = false;
                IsBusy = true;

                pickerCategories.Title = headerPicker.Items[selectedIndexPicker];
                pickerEstado.Title = headerPicker2.Items[selectedIndexPicker2];
                pickerSubCategories.Title = headerPicker3.Items[selectedIndexPicker3];

                var manager = new ManagerUbicationsFilters();
                var manager3 = new ApiCategories();
                var State = new State();

                var res2 = await manager.getFilters();
                var res3 = await manager3.getCategories();
                var res7 = await State.getState();

                List<ModelViewCategories> resultSubcategory = res3.ToList();
                List<ModelViewState> resultState = res7.ToList();

                foreach (var item in res2)
                {
                    item.ImageRoute = "https://benefits-portal.example/data/tmpuploads/logo_" + item.idEmpresa + ".jpg";
                }

                res2 = res2.Where(x => x.categoria.Equals(pickerCategories.Title) && x.estado.Equals(pickerEstado.Title) && x.subCategoria.Equals(pickerSubCategories.Title));

                if (!res2.Any())
                {

                    msjError.IsVisible = true;
                    msjError.Text = "No se encontraron resultados";

                }

                listC.ItemsSource = res2;
                listC.IsVisible = true;
                IsBusy = false;

            }
            
        }

        public async void LoadCategories()
        {
            Picker headerPicker = (Picker)pickerCategories;
            int selectedIndexPicker = headerPicker.SelectedIndex;

            // Nothing happens unless a category is selected.
            if (selectedIndexPicker != -1) {
                listC.IsVisible = false;
                IsBusy = true;

                pickerCategories.Title = headerPicker.Items[selectedIndexPicker];

                var manager = new ManagerUbications();
                var res2 = await manager.getUbications() ?? Enumerable.Empty<Customer>();

                foreach (var item in res2)
                {
                    item.ImageRoute = "https://benefits-portal.example/data/tmpuploads/logo_" + item.idEmpresa + ".jpg";
                }

                res2 = res2.Where(x => x.categoria.Equals(pickerCategories.Title));

                if (!res2.Any())
                {

                    msjError.IsVisible = true;
                    msjError.Text = "No se encontraron resultados";

                }

                listC.ItemsSource = res2;
                listC.IsVisible = true;
                IsBusy = false;
            }
            
        }


        public async void ProvidersLoadState()
        {

            Picker headerPicker = (Picker)pickerEstado;
            int selectedIndexPicker = headerPicker.SelectedIndex;

            // Nothing happens unless a state is selected.
            if (selectedIndexPicker != -1) {
                labelState.IsVisible = false;
                listC.IsVisible = false;
                IsBusy = true;

                pickerEstado.Title = headerPicker.Items[selectedIndexPicker];

                // Results come from the state-specific filter service rather than the general one.
                var manager = new ManagerUbicationsStateFilters();
                var res2 = await manager.getFilters();

                foreach (var item in res2)
                {
                    item.ImageRoute = "https://benefits-portal.example/data/tmpuploads/logo_" + item.idEmpresa + ".jpg";
                }

                res2 = res2.Where(x => x.estado.Equals(pickerEstado.Title));

                if (!res2.Any())
                {

                    msjError.IsVisible = true;
                    msjError.Text = "No se encontraron resultados";

                }

                listC.ItemsSource = res2;
                listC.IsVisible = true;
                IsBusy = false;
            }
            
        }

        void TapGestureRecognizer_Tapped_1(object sender, EventArgs e)
        {
        }

        void pickerMunicipality_SelectedIndexChanged(object sender, EventArgs e)
        {
            labelMunicipality.IsVisible = false;
        }

        /// <summary>
        /// Selecting a category reloads all subcategories and keeps only those whose idCategoria
        /// matches that category. The match compares the displayed category name against the
        /// literal strings below, so a renamed category gets no subcategories.
        /// </summary>
        async void pickerCategories_SelectedIndexChanged(object sender, EventArgs e)
        {
            labelCategory.IsVisible = false;

            Picker headerPicker = (Picker)sender;
            int selectedIndex = headerPicker.SelectedIndex;
            if (selectedIndex != -1)
            {
                SubCategoria Subcategoria = new SubCategoria();
                var res4 = await Subcategoria.getSubCategoria();
                List<ModelViewSubCategorie> resultSubcategory = res4.ToList();

                pickerCategories.Title = headerPicker.Items[selectedIndex];
                // The ids map name to idCategoria: 1 to 7 in order, then 11 to 14. The ids 8 to 10
                // are never offered here.
                if (pickerCategories.Title == "Alimentos y Bebidas")
                {
                    resultSubcategory = resultSubcategory.Where(x => x.idCategoria == 1).ToList();
                    pickerSubCategories.ItemsSource = resultSubcategory;
                    labelSubcategory.IsVisible = true;
                    // Clearing the title removes the previous subcategory text, because the
                    // handlers write the chosen item into Title.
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
                    // Subcategory id 2 is left out of the list offered under this category.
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
                    // Subcategory id 8 is left out of the list offered under this category.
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
        /// Any text change hides the filter panel and shows the list. Text that is blank or only
        /// whitespace brings back every business; otherwise the names are matched by substring,
        /// ignoring case.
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
                    var res2 = await manager.getUbications() ?? Enumerable.Empty<Customer>();

                    // A name typed while this fetch ran is searched by its own call, whose list
                    // this full list must not replace.
                    if (!string.IsNullOrWhiteSpace(searchBar.Text))
                        return;

                    // Only ids 0 through 392 get a logo route in this branch. A business outside
                    // that range keeps whatever ImageRoute it had.
                    for (int i = 0; i <= 392; i++) {

                        var res3 = res2.Where(x => x.idEmpresa.Equals(i));

                        foreach (var item in res3) {

                            int id = item.idEmpresa;

                            if (id.Equals(i)){

                                item.ImageRoute = "https://benefits-portal.example/data/tmpuploads/logo_" + i + ".jpg";

                            }   
                        }  
                    }  

                    if (!res2.Any()){

                        msjError.IsVisible = true;
                        msjError.Text = "No se encontraron resultados";

                    } 

                    listC.ItemsSource = res2;

                    IsBusy = false;

                    return;

                }
                else {

                    IsBusy = true;

                    var manager = new ManagerUbications();
                    var res2 = await manager.getUbications() ?? Enumerable.Empty<Customer>();

                    foreach (var item in res2)
                    {
                        item.ImageRoute = "https://benefits-portal.example/data/tmpuploads/logo_" + item.idEmpresa + ".jpg";
                    }

                    msjError.IsVisible = false;
                    // The search term comes from searchBar.Text, not e.NewTextValue. Both sides
                    // are lowered, so "cafe" matches "Café Centro" only if the accents agree.
                    res2 = res2.Where(x => x.nombreComercial.ToLower().Contains(searchBar.Text.ToLower()));

                    
                    if (!res2.Any())
                    {

                        msjError.IsVisible = true;
                        msjError.Text = "No se encontraron resultados";

                    }

                    listC.ItemsSource = res2;

                    IsBusy = false;
                }
            }
            catch (Exception) {
                IsBusy = false;
                await DisplayAlert("Error", "No se pudo comunicar con el servidor, intentalo más tarde.", "Aceptar");
            }
           
        }

        public async void LoadCategoriesSubMunicipalityAndState(){

            Picker headerPicker0 = (Picker)pickerCategories;
            int selectedIndexPicker0 = headerPicker0.SelectedIndex;
            Picker headerPicker = (Picker)pickerEstado;
            int selectedIndexPicker = headerPicker.SelectedIndex;
            Picker headerPicker1 = (Picker)pickerSubCategories;
            int selectedIndexPicker1 = headerPicker1.SelectedIndex;
            Picker headerPicker2 = (Picker)pickerMunicipality;
            int selectedIndexPicker2 = headerPicker2.SelectedIndex;
           
            labelState.IsVisible = false;
            listC.IsVisible = false;

            IsBusy = true;

            // No -1 checks are made here. The dispatcher only calls this when all four pickers
            // have a selection.
            pickerCategories.Title = headerPicker0.Items[selectedIndexPicker0];
            pickerEstado.Title = headerPicker.Items[selectedIndexPicker];
            pickerSubCategories.Title = headerPicker1.Items[selectedIndexPicker1];
            pickerMunicipality.Title = headerPicker2.Items[selectedIndexPicker2];

            var manager = new ManagerUbicationsFilters();
            var res7 = await manager.getFilters();

            foreach (var item in res7)
            {
                item.ImageRoute = "https://benefits-portal.example/data/tmpuploads/logo_" + item.idEmpresa + ".jpg";
            }

            // Rows are matched on state exactly, and on subcategory and municipality ignoring
            // case. The category selection only sets the picker title.
            res7 = res7.Where(x => x.estado.Equals(pickerEstado.Title) && x.subCategoria.ToLower().Equals(pickerSubCategories.Title.ToLower()) && x.municipio.ToLower().Equals(pickerMunicipality.Title.ToLower()));
            
            // The busy flag drops before the result check. On an empty result the list stays
            // hidden and keeps its previous items.
            IsBusy = false;

            if (!res7.Any())
            {

                msjError.IsVisible = true;
                msjError.Text = "No se encontraron resultados";

            }
            else {

                listC.ItemsSource = res7;
                listC.IsVisible = true;
                IsBusy = false;

            }

        }

        public async void LoadCategoriesMunicipalityAndState()
        {
            Picker headerPicker = (Picker)pickerMunicipality;
            int selectedIndexPicker = headerPicker.SelectedIndex;
            Picker headerPicker1 = (Picker)pickerCategories;
            int selectedIndexPicker1 = headerPicker1.SelectedIndex;
            Picker headerPicker2 = (Picker)pickerEstado;
            int selectedIndexPicker2 = headerPicker2.SelectedIndex;

            labelState.IsVisible = false;
            listC.IsVisible = false;

            IsBusy = true;

            // This relies on the dispatcher having checked that municipality, category and state
            // are all selected.
            pickerMunicipality.Title = headerPicker.Items[selectedIndexPicker];
            pickerCategories.Title = headerPicker1.Items[selectedIndexPicker1];
            pickerEstado.Title = headerPicker2.Items[selectedIndexPicker2];


            var manager = new ManagerUbicationsFilters();
            var res7 = await manager.getFilters();

            foreach (var item in res7)
            {
                item.ImageRoute = "https://benefits-portal.example/data/tmpuploads/logo_" + item.idEmpresa + ".jpg";
            }

            res7 = res7.Where(x => x.categoria.Equals(pickerCategories.Title) && x.estado.Equals(pickerEstado.Title) && x.municipio.ToLower().Equals(pickerMunicipality.Title.ToLower()));

            if (!res7.Any())
            {

                msjError.IsVisible = true;
                msjError.Text = "No se encontraron resultados";

            }

            listC.ItemsSource = res7;
            listC.IsVisible = true;
            IsBusy = false;
        }

        public async void LoadMunicipalityAndState() {

            Picker headerPicker = (Picker)pickerMunicipality;
            int selectedIndexPicker = headerPicker.SelectedIndex;
            Picker headerPicker2 = (Picker)pickerEstado;
            int selectedIndexPicker2 = headerPicker2.SelectedIndex;

            // This relies on the dispatcher having checked that both the municipality and state
            // pickers have a selection.
            pickerMunicipality.Title = headerPicker.Items[selectedIndexPicker];
            pickerEstado.Title = headerPicker2.Items[selectedIndexPicker2];

            listC.IsVisible = false;
            IsBusy = true;

            var manager = new ManagerUbicationsFilters();
            var res2 = await manager.getFilters();

            foreach (var item in res2)
            {
                item.ImageRoute = "https://benefits-portal.example/data/tmpuploads/logo_" + item.idEmpresa + ".jpg";
            }

            // Unlike the other municipality filters, == here is case-sensitive. The names must
            // match the stored values exactly.
            res2 = res2.Where(x => x.estado == pickerEstado.Title && x.municipio == pickerMunicipality.Title);

            // Only a non-empty result replaces the list, so an empty search leaves the list hidden
            // behind the message.
            if (!res2.Any())
            {

                msjError.IsVisible = true;
                msjError.Text = "No se encontraron resultados";

            }
            else {

                listC.ItemsSource = res2;
                listC.IsVisible = true;

            }

            IsBusy = false;

        }

        /// <summary>
        /// Tapping the alternate logo reverses the search-mode layout. The filter panel returns,
        /// and the list and message are hidden.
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
        /// The first logo closes this modal page.
        /// </summary>
        async void TapGestureRecognizer_Tapped_3(object sender, EventArgs e)
        {
            await Navigation.PopModalAsync();
        }

        void Button_Clicked(object sender, EventArgs e)
        {
            labelState.IsVisible = false;
        }

        /// <summary>
        /// Choosing a state refills the municipality picker with that state's municipalities,
        /// matched ignoring case. The municipality title is cleared so it doesn't show a stale
        /// choice.
        /// </summary>
        async void pickerEstado_SelectedIndexChanged(object sender, EventArgs e)
        {
            labelState.IsVisible = false;

            var Municipality = new Municipality();
            IEnumerable<ModelViewMunicipality> res = await Municipality.getMunicipality();
            Picker headerPicker = (Picker)pickerEstado;
            int selectedIndex = headerPicker.SelectedIndex;
            // SelectedIndex is used as an index with no -1 guard. A reset of the picker's
            // selection would make Items[-1] throw here.
            pickerEstado.Title = headerPicker.Items[selectedIndex];
            List<ModelViewMunicipality> resultMunicipality = res.Where(x => x.estado.ToLower().Equals(pickerEstado.Title.ToLower())).ToList();
            pickerMunicipality.ItemsSource = resultMunicipality;
            labelMunicipality.IsVisible = true;
            pickerMunicipality.Title = "";
        }

        void pickerSubCategories_SelectedIndexChanged(object sender, EventArgs e)
        {
            labelSubcategory.IsVisible = false;
        }

        void Button_Clicked_1(object sender, EventArgs e)
        {

            // The indicator is moved down while results load below the hidden panel.
            activityIndicator.TranslationY = 40;
            activityIndicator.VerticalOptions = LayoutOptions.CenterAndExpand;

            stackLayoutLabels.IsVisible = false;
            stackLayoutPickers.IsVisible = false;
            arrow1.IsVisible = false;
            arrow2.IsVisible = true;
            listC.IsVisible = true;

            Picker headerPickerEstado = (Picker)pickerEstado;
            int selectedIndexEstado = headerPickerEstado.SelectedIndex;
            Picker headerPickerMunicipality = (Picker)pickerMunicipality;
            int selectedIndexMunicipality = headerPickerMunicipality.SelectedIndex;
            Picker headerPicker1 = (Picker)pickerCategories;
            int selectedIndexPicker1 = headerPicker1.SelectedIndex;
            Picker headerPickerSubCategories = (Picker)pickerSubCategories;
            int selectedIndexSubCategories = headerPickerSubCategories.SelectedIndex;

            // Category, state and subcategory are selected, with no municipality.
            if (selectedIndexEstado != -1 && selectedIndexSubCategories != -1 && selectedIndexPicker1 != -1 && selectedIndexMunicipality.Equals(-1))
            {
                LoadCategoriesStateAndSubCategories();
            }

            // All four pickers are selected.
            if (selectedIndexEstado != -1 && selectedIndexSubCategories != -1 && selectedIndexPicker1 != -1 && selectedIndexMunicipality != -1)
            {
                LoadCategoriesSubMunicipalityAndState();
            }

            // Category and state only.
            if (selectedIndexEstado != -1 && selectedIndexPicker1 != -1 && selectedIndexSubCategories.Equals(-1) && selectedIndexMunicipality.Equals(-1))
            {
                LoadCategoriesAndState();
            }

            // Category, state and municipality, with no subcategory.
            if (selectedIndexEstado != -1 && selectedIndexPicker1 != -1 && selectedIndexMunicipality != -1 && selectedIndexSubCategories.Equals(-1))
            {
                LoadCategoriesMunicipalityAndState();
            }
            // Category and subcategory only, with no location.
            if (selectedIndexSubCategories != -1 && selectedIndexPicker1 != -1 && selectedIndexEstado.Equals(-1) && selectedIndexMunicipality.Equals(-1))
            {
                LoadSubCategories();
            }

            // Category only.
            if (selectedIndexSubCategories.Equals(-1) && selectedIndexPicker1 != -1 && selectedIndexEstado.Equals(-1) && selectedIndexMunicipality.Equals(-1))
            {
                LoadCategories();
            }

            // State only.
            if (selectedIndexSubCategories.Equals(-1) && selectedIndexPicker1.Equals(-1) && selectedIndexEstado != -1 && selectedIndexMunicipality.Equals(-1))
            {
                ProvidersLoadState();

            }

            // Nothing is selected, so the full list is loaded, sorted by name.
            if (selectedIndexSubCategories.Equals(-1) && selectedIndexPicker1.Equals(-1) && selectedIndexEstado.Equals(-1) && selectedIndexMunicipality.Equals(-1))
            {
                LoadList();
            }

            // State and municipality, with no category.
            if (selectedIndexSubCategories.Equals(-1) && selectedIndexPicker1.Equals(-1) && selectedIndexEstado != -1 && selectedIndexMunicipality != -1)
            {
                LoadMunicipalityAndState();

            }


        }
    }
}

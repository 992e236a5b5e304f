/*
 * Shows a list of medical service providers (Customer items) and lets the user narrow it by name,
 * provider type, specialty, state and municipality. The constructor fills the type and state
 * pickers and binds the full list. The picker handlers cascade: a type fills the specialty picker
 * and a state fills the municipality picker. The search button checks which pickers have a
 * selection and calls the matching Load method, which fetches providers, sets each ImageRoute,
 * filters in memory against the picker Titles and binds the result to listC. IsBusy is the shared
 * flag behind activityIndicator's visibility.
 */
namespace ZensaNex.CydeLio.App.Views
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using ZensaNex.CydeLio.App.Class;
	using Xamarin.Forms;
	using Xamarin.Forms.Xaml;

	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class RedPrestadoresSrviciosMedicos : ContentPage
	{
		/// <summary>
		/// InitializeComponent must run first because it creates the named controls used below.
		/// Loadist is async void, so it returns at its first await and the rest of the constructor
		/// runs while loading continues. Loadist sets IsBusy to true before that await, so the
		/// indicator is already visible when the binding is applied.
		/// </summary>
		public RedPrestadoresSrviciosMedicos ()
		{
			InitializeComponent ();
			Loadist ();
			listC.ItemSelected += this.ListC_ItemSelected;
			activityIndicator.IsRunning = true;
			activityIndicator.IsEnabled = true;
			activityIndicator.BindingContext = this;
			// The binding ties the indicator's visibility to the page's IsBusy, so each IsBusy
			// assignment in the Load methods shows or hides the spinner.
			activityIndicator.SetBinding (IsVisibleProperty, "IsBusy");


		}

		/// <summary>
		/// Runs only for a non-null selection. Clearing SelectedItem afterwards raises this event
		/// again with null, which the check ignores, and lets the same row be tapped again. The
		/// cast requires every bound item to be a Customer.
		/// </summary>
		async void ListC_ItemSelected (object sender, SelectedItemChangedEventArgs e)
		{
			if (((ListView)sender).SelectedItem != null) {
				IsBusy = true;
				Customer provider = (Customer)((ListView)sender).SelectedItem;
				await Navigation.PushModalAsync (new PomotionDetailServices (provider));
				((ListView)sender).SelectedItem = null;
				IsBusy = false;

			}
		}

		/// <summary>
		/// The four fetches are awaited one after another, not in parallel. The category and state
		/// pickers get materialized lists, while listC is bound to the provider sequence as
		/// returned.
		/// </summary>
		public async void Loadist ()
		{
			// Cargas Iniciales de la List View

			IsBusy = true;
			MedicineFilterList medicineFilter = new MedicineFilterList ();
			ApiCategoriesNetwork apiCategories = new ApiCategoriesNetwork ();
			StateProvider State = new StateProvider ();
			Municipality municipality = new Municipality ();
			IEnumerable<Customer> res = await medicineFilter.getMedicineFilter ();
			IEnumerable<ModelViewCategories> categories = await apiCategories.getCategories ();
			IEnumerable<ModelViewStateProvider> resState = await State.getStateProvider ();
			var municipalities = await municipality.getMunicipality ();
			List<ModelViewCategories> list = categories.ToList ();
			List<ModelViewStateProvider> lists = resState.ToList ();
			List<ModelViewMunicipality> listaMunicipios = municipalities.Where (x => x.estado == pickerEstado.Title).ToList ();
			pickerCategories.ItemsSource = list;
			pickerEstado.ItemsSource = lists;

			// Builds the logo path from idEmpresa; for example, idEmpresa 42 gives a path ending
			// in "logo_42.jpg". The same loop is repeated after every fetch in this page.
			foreach (var item in res) {

				item.ImageRoute = "https://media.example/data/tmpuploads/logo_" + item.idEmpresa + ".jpg";


			}
			if (res != null) {

				listC.ItemsSource = res;

			}
			IsBusy = false;

		}

		/// <summary>
		/// Reached from the search button only when none of the four pickers has a selection; it
		/// refetches the whole list and shows it unfiltered.
		/// </summary>
		public async void LoadList ()
		{
			//Carga Boton de Buscar todos
			IsBusy = true;

			MedicineFilterList medicineFilter = new MedicineFilterList ();
			IEnumerable<Customer> res = await medicineFilter.getMedicineFilter ();


			foreach (var item in res) {

				item.ImageRoute = "https://media.example/data/tmpuploads/logo_" + item.idEmpresa + ".jpg";


			}
			if (res != null) {
				listC.ItemsSource = res;
				listC.IsVisible = true;
			}
			IsBusy = false;

		}



		/// <summary>
		/// Called by the search button only when a type is chosen and specialty, state and
		/// municipality are not, so SelectedIndex is not -1 and the Items lookup cannot go out of
		/// range.
		/// </summary>
		public async void LoadCategories ()
		{
			//Carga Picker de Categorias en especifico
			int selectedIndex = pickerCategories.SelectedIndex;
			listC.IsVisible = false;
			IsBusy = true;
			pickerCategories.Title = pickerCategories.Items [selectedIndex];
			MedicineFilter medicineFilter = new MedicineFilter ();
			ApiCategoriesNetwork apiCategories = new ApiCategoriesNetwork ();
			MedicalState State = new MedicalState ();
			IEnumerable<Customer> res = await medicineFilter.getMedicineFilter ();
			IEnumerable<ModelViewCategories> categories = await apiCategories.getCategories ();
			IEnumerable<ModelViewMedicalState> state = await State.getMedicalState ();
			List<ModelViewCategories> list = categories.ToList ();
			var estado = state.ToList ();

			foreach (var item in res) {

				item.ImageRoute = "https://media.example/data/tmpuploads/logo_" + item.idEmpresa + ".jpg";

			}
			// Records carry no categoria equal to this title, so it is matched as "Salud y
			// Belleza" minus three subcategories; a "Salud y Belleza" record with subCategoria
			// "Spa" is dropped. Where is deferred, so Any() and the ListView each run the
			// predicate when they enumerate the result.
			if (pickerCategories.Title.Equals ("Proveedores de Salud")) {

				res = res.Where (x => x.categoria == "Salud y Belleza" && x.subCategoria != "Estéticas" && x.subCategoria != "Spa" && x.subCategoria != "Wellness");
				if (!(res.Any ())) {
					msjError.IsVisible = true;
					msjError.Text = "No se encontraron resultados";
				}
				listC.ItemsSource = res;
				listC.IsVisible = true;
				IsBusy = false;

			} else {
				// A case-sensitive match of categoria against the Title set above.
				res = res.Where (x => x.categoria.Equals (pickerCategories.Title));
				if (!(res.Any ())) {
					msjError.IsVisible = true;
					msjError.Text = "No se encontraron resultados";
				}
				listC.ItemsSource = res;
				listC.IsVisible = true;
				IsBusy = false;
			}
		}


		/// <summary>
		/// Called when a type and a specialty are chosen without a state or municipality. The type
		/// Title is updated, but only the specialty filters the list, without regard to case;
		/// "Cardiología" also matches "cardiología".
		/// </summary>
		public async void LoadSubCategories ()
		{
			// Busca por Subcategoria
			int indexSub = pickerSubCategories.SelectedIndex;
			int indexCategories = pickerCategories.SelectedIndex;
			listC.IsVisible = false;
			IsBusy = true;
			pickerSubCategories.Title = pickerSubCategories.Items [indexSub];
			pickerCategories.Title = pickerCategories.Items [indexCategories];
			MedicineFilter medicineFilter = new MedicineFilter ();
			IEnumerable<Customer> res = await medicineFilter.getMedicineFilter ();

			foreach (var item in res) {

				item.ImageRoute = "https://media.example/data/tmpuploads/logo_" + item.idEmpresa + ".jpg";


			}

			// The lambda reads pickerSubCategories.Title when the sequence is enumerated, not when
			// Where is called.
			res = res.Where (x => x.subCategoria.ToLower ().Equals (pickerSubCategories.Title.ToLower ()));
			IsBusy = false;
			if (!(res.Any ())) {
				msjError.IsVisible = true;
				msjError.Text = "No se encontraron resultados";
			}
			listC.ItemsSource = res;
			listC.IsVisible = true;
		}

		/// <summary>
		/// Needs a state and a municipality with no type or specialty. It uses
		/// MunicipalityMedicineFilter as its source, and both fields are compared with ==, so case
		/// must match exactly.
		/// </summary>
		public async void LoadMunicipalityAndState ()
		{
			// Busca por Municipio y Estado 
			int indexEstado = pickerEstado.SelectedIndex;
			int indexMunicipality = pickerMunicipality.SelectedIndex;
			listC.IsVisible = false;
			IsBusy = true;

			pickerMunicipality.Title = pickerMunicipality.Items [indexMunicipality];
			pickerEstado.Title = pickerEstado.Items [indexEstado];
			MunicipalityMedicineFilter medicineFilter = new MunicipalityMedicineFilter ();

			IEnumerable<Customer> res = await medicineFilter.getMedicineFilter ();
			foreach (var item in res) {

				item.ImageRoute = "https://media.example/data/tmpuploads/logo_" + item.idEmpresa + ".jpg";


			}
			res = res.Where (x => x.estado == pickerEstado.Title && x.municipio == pickerMunicipality.Title);
			if (!(res.Any ())) {
				msjError.IsVisible = true;
				msjError.Text = "No se encontraron resultados";
			}
			listC.ItemsSource = res;
			listC.IsVisible = true;
			IsBusy = false;
		}

		/// <summary>
		/// Needs type, state and municipality with no specialty. labelState is hidden here as well
		/// as by the state picker handler.
		/// </summary>
		public async void LoadCategoriesMunicipalityAndState ()
		{
			int indexMunicipality = pickerMunicipality.SelectedIndex;
			int indexCategories = pickerCategories.SelectedIndex;
			int indexEstado = pickerEstado.SelectedIndex;

			labelState.IsVisible = false;
			listC.IsVisible = false;
			IsBusy = true;
			pickerCategories.Title = pickerCategories.Items[indexCategories];
			pickerEstado.Title = pickerEstado.Items[indexEstado];
			pickerMunicipality.Title = pickerMunicipality.Items[indexMunicipality];
			MunicipalityMedicineFilter medicineFilter = new MunicipalityMedicineFilter ();
			IEnumerable<Customer> res = await medicineFilter.getMedicineFilter ();
			foreach (var item in res)
				
			{
				item.ImageRoute = "https://media.example/data/tmpuploads/logo_" + item.idEmpresa + ".jpg";
			}
			// "Proveedores de Salud" is matched as "Salud y Belleza" minus the Estéticas, Spa and
			// Wellness subcategories, as in LoadCategories; the picker keeps its own title.
			var categoria = pickerCategories.Title;
			if (categoria == "Proveedores de Salud")
			{
				categoria = "Salud y Belleza";
				res = res.Where(x => x.subCategoria != "Estéticas" && x.subCategoria != "Spa" && x.subCategoria != "Wellness");
			}
			// The state must match exactly, while the municipality is compared after lowering both
			// sides. For "Proveedores de Salud" this Where is chained onto the exclusion filter
			// above.
			res = res.Where(x => x.categoria.Equals(categoria) && x.estado.Equals(pickerEstado.Title) && x.municipio.ToLower().Equals(pickerMunicipality.Title.ToLower()));
			if (!(res.Any()))
			{
				msjError.IsVisible = true;
				msjError.Text = "No se encontraron resultados";

			}
			listC.ItemsSource = res;
			listC.IsVisible = true;
			IsBusy = false;

		}
		/// <summary>
		/// Filters by provider type and state, with the same "Proveedores de Salud" matching as
		/// above.
		/// </summary>
		public async void LoadCategoriesAndState ()
		{
			// Busca por Categoria y Estado 
			int indexCategories = pickerCategories.SelectedIndex;
			int indexEstado = pickerEstado.SelectedIndex;
			labelState.IsVisible = false;
			listC.IsVisible = false;
			IsBusy = true;
			pickerCategories.Title = pickerCategories.Items [indexCategories];
			pickerEstado.Title = pickerEstado.Items [indexEstado];
			MedicineFilter medicineFilter = new MedicineFilter ();
			IEnumerable<Customer> res = await medicineFilter.getMedicineFilter ();
			foreach (var item in res) {

				item.ImageRoute = "https://media.example/data/tmpuploads/logo_" + item.idEmpresa + ".jpg";


			}
			var categoria = pickerCategories.Title;
			if (categoria == "Proveedores de Salud") {
				categoria = "Salud y Belleza";
				res = res.Where (x => x.subCategoria != "Estéticas" && x.subCategoria != "Spa" && x.subCategoria != "Wellness");
			}
			// Runs after the optional exclusion Where, so both predicates apply in sequence;
			// categoria and estado both use case-sensitive Equals.
			res = res.Where (x => x.categoria.Equals (categoria) && x.estado.Equals (pickerEstado.Title));
			if (!(res.Any ())) {
				msjError.IsVisible = true;
				msjError.Text = "No se encontraron resultados";

			}
			IsBusy = false;
			listC.ItemsSource = res;
			listC.IsVisible = true;

		}

		/// <summary>
		/// Needs type, specialty and state with no municipality. The type Title is updated but does
		/// not filter; only state and specialty do, both case-sensitive.
		/// </summary>
		public async void LoadCategoriesSubAndState ()
		{
			// Filtro por Subcategoria y Estado
			int indexCategories = pickerCategories.SelectedIndex;
			int indexEstado = pickerEstado.SelectedIndex;
			int indexSub = pickerSubCategories.SelectedIndex;
			labelState.IsVisible = false;
			listC.IsVisible = false;
			IsBusy = true;
			pickerCategories.Title = pickerCategories.Items [indexCategories];
			pickerEstado.Title = pickerEstado.Items [indexEstado];
			pickerSubCategories.Title = pickerSubCategories.Items [indexSub];
			MedicineFilter medicineFilter = new MedicineFilter ();
			IEnumerable<Customer> res = await medicineFilter.getMedicineFilter ();
			foreach (var item in res) {

				item.ImageRoute = "https://media.example/data/tmpuploads/logo_" + item.idEmpresa + ".jpg";


			}

			res = res.Where (x => x.estado.Equals (pickerEstado.Title) && x.subCategoria.Equals (pickerSubCategories.Title));
			IsBusy = false;
			// When nothing matches, listC stays hidden from the start of the method and only the
			// message shows; otherwise the result is bound and shown.
			if (!(res.Any ())) {
				msjError.IsVisible = true;
				msjError.Text = "No se encontraron resultados";

			} else {

				listC.ItemsSource = res;
				listC.IsVisible = true;
			}
		}


		/// <summary>
		/// Used when all four pickers have a selection. The type Title is set but does not filter;
		/// state matches exactly, while specialty and municipality ignore case.
		/// </summary>
		public async void LoadCategoriesSubMunicipalityAndState ()
		{
			int indexMunicipality = pickerMunicipality.SelectedIndex;
			int indexCategories = pickerCategories.SelectedIndex;
			int indexEstado = pickerEstado.SelectedIndex;
			int indexSub = pickerSubCategories.SelectedIndex;
	
			labelState.IsVisible = false;
			listC.IsVisible = false;
			IsBusy = true;
			pickerCategories.Title = pickerCategories.Items[indexCategories];
			pickerEstado.Title = pickerEstado.Items[indexEstado];
			pickerSubCategories.Title = pickerSubCategories.Items[indexSub];
			pickerMunicipality.Title = pickerMunicipality.Items[indexMunicipality];
			MunicipalityMedicineFilter medicineFilter = new MunicipalityMedicineFilter ();
			IEnumerable<Customer> res = await medicineFilter.getMedicineFilter ();
			foreach (var item in res)

			{
				item.ImageRoute = "https://media.example/data/tmpuploads/logo_" + item.idEmpresa + ".jpg";
			}
			res = res.Where(x => x.estado.Equals(pickerEstado.Title) && x.subCategoria.ToLower().Equals(pickerSubCategories.Title.ToLower()) && x.municipio.ToLower().Equals(pickerMunicipality.Title.ToLower()));
			IsBusy = false;
			if (!(res.Any()))
			{
				msjError.IsVisible = true;
				msjError.Text = "No se encontraron resultados";

			}
			else
			{

				listC.ItemsSource = res;
				listC.IsVisible = true;
				IsBusy = false;
			}
		}


		/// <summary>
		/// Unlike the other Load methods, this one checks for -1 itself and shows no message when
		/// the result is empty. It fetches from OnlyStateMedicineFilter.
		/// </summary>
		public async void LoadState ()
		{
			//Busca por  Estado
			int selectedIndex = pickerEstado.SelectedIndex;


			if (selectedIndex != -1) {

				labelState.IsVisible = false;
				listC.IsVisible = false;
				IsBusy = true;
				pickerEstado.Title = pickerEstado.Items [selectedIndex];
				OnlyStateMedicineFilter medicineFilter = new OnlyStateMedicineFilter ();
				IEnumerable<Customer> res = await medicineFilter.getMedicineFilter ();
				foreach (var item in res) {

					item.ImageRoute = "https://media.example/data/tmpuploads/logo_" + item.idEmpresa + ".jpg";


				}

				res = res.Where (x => x.estado == pickerEstado.Title);

				listC.ItemsSource = res;
				IsBusy = false;
				listC.IsVisible = true;
				IsBusy = false;

			}  
		}

		/// <summary>
		/// Checks for -1 itself, then keeps doctors in the chosen municipality.
		/// </summary>
		public async void LoadMunicipality ()
		{
			int selectedIndex = pickerMunicipality.SelectedIndex;
			if (selectedIndex != -1) {

				labelState.IsVisible = false;
				listC.IsVisible = false;
				IsBusy = true;
				pickerMunicipality.Title = pickerMunicipality.Items [selectedIndex];
				MedicineFilter medicineFilter = new MedicineFilter ();
				IEnumerable<Customer> res = await medicineFilter.getMedicineFilter ();
				foreach (var item in res) {

					item.ImageRoute = "https://media.example/data/tmpuploads/logo_" + item.idEmpresa + ".jpg";


				}
				IsBusy = true;
				// && binds tighter than ||, so this reads as (municipality matches and type A) or
				// (municipality matches and type B) or (municipality matches and type C): the
				// municipality must match, and the type must be one of the three doctor types.
				res = res.Where (x => x.municipio.ToLower () == pickerMunicipality.Title.ToLower () && x.categoria == "Médico Subespecialista" || x.municipio.ToLower () == pickerMunicipality.Title.ToLower () && x.categoria == "Médico Especialista" || x.municipio.ToLower () == pickerMunicipality.Title.ToLower () && x.categoria == "Médico de Primer Contacto");
				if (!(res.Any ())) {
					msjError.IsVisible = true;
					msjError.Text = "No se encontraron resultados";
				}
				listC.ItemsSource = res;
				IsBusy = false;
				listC.IsVisible = true;
			}

		}

		/// <summary>
		/// Reopens the filter panel, swaps the arrow icons, and hides the list and any "no results"
		/// message while the user changes filters.
		/// </summary>
		void TapGestureRecognizer_Tapped_2 (object sender, EventArgs e)
		{
			stackLayoutLabels.IsVisible = true;
			stackLayoutPickers.IsVisible = true;
			arrow1.IsVisible = true;
			arrow2.IsVisible = false;
			listC.IsVisible = false;
			msjError.IsVisible = false;

		}

		/// <summary>
		/// Closes the top modal page of this page's navigation stack.
		/// </summary>
		async void TapGestureRecognizer_Tapped_3 (object sender, EventArgs e)
		{

			await Navigation.PopModalAsync();
		}

		/// <summary>
		/// Each text change hides the filter panel and starts its own fetch, so calls for
		/// successive keystrokes run at the same time and can finish in any order.
		/// </summary>
		async void searchBar_TextChanged (object sender, TextChangedEventArgs e)
		{
			stackLayoutLabels.IsVisible = false;
			stackLayoutPickers.IsVisible = false;
			arrow1.IsVisible = false;
			arrow2.IsVisible = true;
			listC.IsVisible = true;
			// Empty or whitespace text restores the full, unfiltered list.
			if (string.IsNullOrWhiteSpace (e.NewTextValue)) {
				msjError.IsVisible = false;
				IsBusy = true;
				MedicineFilterList medicineFilter = new MedicineFilterList ();
				IEnumerable<Customer> res = await medicineFilter.getMedicineFilter ();
				// A name typed while this fetch ran is searched by its own call, whose list this
				// full list must not replace.
				if (!string.IsNullOrWhiteSpace (searchBar.Text))
					return;
				foreach (var item in res) {

					item.ImageRoute = "https://media.example/data/tmpuploads/logo_" + item.idEmpresa + ".jpg";


				}
				listC.ItemsSource = res;
				IsBusy = false;
				listC.IsVisible = true;
			} else {
				IsBusy = true;
				MedicineFilterList medicineFilter = new MedicineFilterList ();
				IEnumerable<Customer> res = await medicineFilter.getMedicineFilter ();
				foreach (var item in res) {

					item.ImageRoute = "https://media.example/data/tmpuploads/logo_" + item.idEmpresa + ".jpg";


				}
				msjError.IsVisible = false;
				// Keeps names containing the text, ignoring case; "far" matches "Farmacia Centro".
				// The lambda reads searchBar.Text when the result is enumerated, so it uses the
				// bar's current text rather than e.NewTextValue.
				res = res.Where (x => x.nombreComercial.ToLower ().Contains (searchBar.Text.ToLower ()));
				IsBusy = false;
				listC.ItemsSource = res;
				listC.IsVisible = true;
				if (!(res.Any ())) {
					msjError.IsVisible = true;
					msjError.Text = "No se encontraron resultados";
				}
				if (string.IsNullOrWhiteSpace (e.NewTextValue)) {
					IsBusy = false;
					listC.ItemsSource = res;
					listC.IsVisible = true;

				}


			}

		}




		void Button_Clicked (object sender, EventArgs e)
		{
		}

		/// <summary>
		/// The handler awaits the specialty fetch before reading SelectedIndex, so it reads the
		/// index current when the fetch completes. Each known type keeps only specialties with its
		/// idCategoria: 8, 9, 10 or 11, in the order of the blocks below. Any other type leaves the
		/// specialty picker's previous items in place.
		/// </summary>
		async void pickerCategories_SelectedIndexChanged (object sender, EventArgs e)
		{

			labelCategory.IsVisible = false;
			int selectedIndex = pickerCategories.SelectedIndex;
			SubCategoria subCategoria = new SubCategoria ();
			var listSub = await subCategoria.getSubCategoria ();
			var lists = listSub.ToList ();
			pickerCategories.Title = pickerCategories.Items [selectedIndex];
			// A specialty of the previous type is not kept for this one.
			pickerSubCategories.SelectedIndex = -1;
			// If the reset above changed the index, the specialty handler has already hidden
			// labelSubcategory; these blocks run after it and show the label again, with an empty
			// Title, for the four listed types.
			if (pickerCategories.Title == "Médico de Primer Contacto") {
				lists = lists.Where (x => x.idCategoria == 8).ToList ();
				pickerSubCategories.ItemsSource = lists;
				labelSubcategory.IsVisible = true;
				pickerSubCategories.Title = "";
			}

			if (pickerCategories.Title == "Médico Especialista") {
				lists = lists.Where (x => x.idCategoria == 9).ToList ();
				pickerSubCategories.ItemsSource = lists;
				labelSubcategory.IsVisible = true;
				pickerSubCategories.Title = "";
			}

			if (pickerCategories.Title == "Médico Subespecialista") {
				lists = lists.Where (x => x.idCategoria == 10).ToList ();
				pickerSubCategories.ItemsSource = lists;
				labelSubcategory.IsVisible = true;
				pickerSubCategories.Title = "";
			}

			if (pickerCategories.Title == "Proveedores de Salud") {
				// This specialty list also leaves out "Terapias", which the provider filters for
				// this type do not exclude.
				lists = lists.Where (x => x.idCategoria == 11 && x.subCategoria != "Estéticas" && x.subCategoria != "Spa" && x.subCategoria != "Wellness" && x.subCategoria != "Terapias").ToList ();
				pickerSubCategories.ItemsSource = lists;
				labelSubcategory.IsVisible = true;
				pickerSubCategories.Title = "";
			}

		}

		/// <summary>
		/// Loads the chosen state's municipalities, comparing estado without regard to case, and
		/// clears the municipality Title so no earlier choice stays displayed.
		/// </summary>
		async void pickerEstado_SelectedIndexChanged (object sender, EventArgs e)
		{
			labelState.IsVisible = false;
			Municipality municipality = new Municipality ();
			var municipalities = await municipality.getMunicipality ();
			int selectedIndex = pickerEstado.SelectedIndex;
			pickerEstado.Title = pickerEstado.Items [selectedIndex];
			var stateMunicipalities = municipalities.Where (x => x.estado.ToLower () == pickerEstado.Title.ToLower ()).ToList ();
			pickerMunicipality.ItemsSource = stateMunicipalities;
			labelMunicipality.IsVisible = true;
			pickerMunicipality.Title = "";

		}

		/// <summary>
		/// Picking a specialty or municipality only hides its hint label; the values are read later
		/// by the search button.
		/// </summary>
		void pickerSubCategories_SelectedIndexChanged (object sender, EventArgs e)
		{
			labelSubcategory.IsVisible = false;

		}

		void pickerMunicipality_SelectedIndexChanged (object sender, EventArgs e)
		{
			labelMunicipality.IsVisible = false;
		}

		/// <summary>
		/// Moves the indicator down 40 units, collapses the filter panel, and sends the search to
		/// one Load method chosen from the four indexes.
		/// </summary>
		void Button_Clicked_1 (object sender, EventArgs e)
		{
			activityIndicator.TranslationY = 40;
			activityIndicator.VerticalOptions = LayoutOptions.CenterAndExpand;
			stackLayoutLabels.IsVisible = false;
			stackLayoutPickers.IsVisible = false;
			arrow1.IsVisible = false;
			arrow2.IsVisible = true;
			listC.IsVisible = true;
			int indexEstado = pickerEstado.SelectedIndex;
			int indexMunicipality = pickerMunicipality.SelectedIndex;
			int indexCategories = pickerCategories.SelectedIndex;
			int indexSub = pickerSubCategories.SelectedIndex;

			// No two conditions below can both hold, so at most one Load method runs. For example,
			// state 2, type 0, specialty -1 and municipality -1 calls only LoadCategoriesAndState.
			// A combination with no branch, such as a municipality with no state, calls nothing
			// and leaves listC showing its previous items. Each Load method is async void, so this
			// handler returns before its results are bound.
			if (indexEstado != -1 && indexSub != -1 && indexCategories != -1  && indexMunicipality.Equals (-1)) {
				LoadCategoriesSubAndState ();
			}
			if (indexEstado != -1 && indexSub != -1 && indexCategories != -1  && indexMunicipality != -1) {
				LoadCategoriesSubMunicipalityAndState ();
			}
			if (indexEstado != -1 && indexCategories != -1 && indexSub.Equals (-1) && indexMunicipality.Equals(-1)) {

				LoadCategoriesAndState ();
			}
			if (indexEstado != -1 && indexCategories != -1 && indexSub.Equals (-1) && indexMunicipality != -1)
			{

				LoadCategoriesMunicipalityAndState();
			}
			if (indexSub != -1 && indexCategories != -1 && indexEstado.Equals (-1) && indexMunicipality.Equals (-1)) {
				LoadSubCategories ();
			}
			if (indexSub.Equals (-1) && indexCategories != -1 && indexEstado.Equals (-1) && indexMunicipality.Equals (-1)) {

				LoadCategories ();
			}
			if (indexSub.Equals (-1) && indexCategories.Equals (-1) && indexEstado != -1 && indexMunicipality.Equals (-1)) {

				LoadState ();
			}

			if (indexSub.Equals (-1) && indexCategories.Equals (-1) && indexEstado.Equals (-1) && indexMunicipality.Equals (-1)) {

				LoadList ();
			}
			if (indexSub.Equals (-1) && indexCategories.Equals (-1) && indexEstado != -1 && indexMunicipality != -1) {

				LoadMunicipalityAndState ();
			}
		}


	}
}

/*
 * Shows a page with a fixed block of legal-assistance terms, rendered as styled HTML in a web view
 * that the constructor creates in code, plus two handlers: one closes the page and one starts a
 * phone call. The constructor picks one of two HTML strings by runtime platform; they differ only
 * in where the custom font file is loaded from. The web view is added to webViewLayout only after
 * InitializeComponent has run, so the XAML-defined layout already exists when the control is
 * inserted.
 */
using System;
using Plugin.Messaging;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace ZensaNex.CydeLio.App.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AsistenciaLegal : ContentPage
    {
        public AsistenciaLegal()
        {
            // Must stay first: webViewLayout, used at the end of this constructor, is only
            // available once the XAML has been loaded here.
            InitializeComponent();
            // The height is a fixed request, not measured from the HTML, so lengthening or
            // shortening the text (or changing the font size) may leave blank space or cut off the
            // end. FillAndExpand makes the view take the parent's full width. The transparent
            // background lets the body's own background color, set in the HTML, show without a
            // differently colored frame around it.
            var _webView = new WebView()
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 2004,
                BackgroundColor = Color.Transparent
            };
            // HtmlWebViewSource renders a string of markup directly, so no file or network request
            // is needed for the text itself; only the font is fetched by URL.
            var _source = new HtmlWebViewSource();

            // Starts empty and is always overwritten by one of the two branches below, since the
            // if/else covers every platform value.
            string _htmlVariable = "";

            // An exact, case-sensitive string comparison: only "iOS" takes this branch, and every
            // other platform (Android or any other) falls through to the Android markup and font
            // path.
            if (Device.RuntimePlatform == "iOS")
            {
                // Same text as the other branch; only the @font-face URL differs. Any wording or
                // style change has to be made in both strings, or the two platforms will show
                // different terms.
                _htmlVariable = @"<!DOCTYPE html><html> <head><style type = 'text/css'> @font-face{font-family: NexaRegular;src: url('file:///fonts/NexaRegular.ttf')}</style></head><body  style=""border:1px solid #A4B11D; margin:0; padding:0; text-align: justify; background-color: #A4B11D; font-family:NexaRegular; font-size: 16;"" > <p>Se brindará la asesoría de forma ilimitada y en caso de representación, aplica precio preferencial en los siguientes servicios:</p><ul style='margin:0px 0px 0px 9px; padding:0px 0px 0px 9px;'><li>Matrimonios: Capitulaciones Matrimoniales, Regímenes Patrimoniales bajo los que se haya contraído el Matrimonio.</li><li>Divorcios: Incausado o Express para la Ciudad de México: Necesario, por Mutuo Consentimiento, etc.</li><li>Pensión alimenticia: Personas que pueden solicitarla y las obligadas a proporcionarla.</li><li>Guarda y custodia de menores: Orientación sobre las personas que cuidan físicamente a los menores.</li><li>Patria Potestad: Derechos y obligaciones de la persona responsable de los menores y casos en los que se pierde. Queda excluida la elaboración de documentos y/o escritos que requieran ser presentados en cualquier tipo de juicio, denuncia, procedimiento, controversia, iniciado por el usuario o que haya sido emplazado, demandado llamado a juicio bajo cualquier figura procesal.</li><li>Testamentos: Tipos de testamentos, personas que puede heredar. Quedan excluidos los actos, hechos u omisiones que sean contrarios al Derecho, a las buenas prácticas profesionales o comerciales, a la moral o las buenas costumbres.</li><li>Sucesiones: Trámite y etapas de las mismas. Queda excluido todo aquello sin limitación alguna que sea contrario a derecho, no se encuentre estrictamente apagado a las legislaciones, disposiciones o normativas aplicables y vigentes en territorio Nacional.</li><li>Contratos de compraventa y/o arrendamiento: Asesoría en dichos contratos. Queda excluido cuando no se proporcione información veraz y oportuna para atender debidamente el asunto o bien por incurrir en información falsa.</li><li>Propiedad en condominio y conflictos vecinales: ¿Cómo presentar una queja ante la Procuraduría Social?, ¿Qué hacer y donde acudir por problemas con vecinos? Queda excluida cualquier solicitud no presentada dentro de las 48 hrs. siguientes a que se reciba algún citatorio, notificación o requerimiento de autoridad para el caso de que se requiera una representación legal, en el entendido de que, para que la Compañía asuma dicha representación deberá aceptar la misma y ponerse de acuerdo previamente sobre honorarios y demás conceptos con el usuario.</li><li>Aclaración y/o Rectificación de nombres erróneos en actas: Asesoría en dichas aclaraciones y/o rectificaciones. Queda excluida cuando asumida la representación, el usuario no informe oportunamente de algún documento, cita, notificación o requerimiento en perjuicio de la Compañía o de los profesionistas que lo representan.</li><li>Casos de homonimia: ¿Cómo solicitar el certificado? Queda excluida cuando el usuario otorgue intervención a un abogado que no sea designado por la Compañía.</li></ul><p>En todos los casos anteriores referentes a la asesoría legal, queda excluido lo siguiente:</p><br><ul style='margin:0px 0px 0px 9px; padding:0px 0px 0px 9px;'><li>Cualquier acto, hecho u omisión que requiera alguno de los servicios que se detallan en el condicionado de este documento en el extranjero.</li><li>Cualquier gasto, gratificación, pago judicial o extrajudicial diferente al pago de honorarios del abogado.</li><li>Cualquier orientación legal sobre materias no especificadas.</li><li>Acciones legales en contra de cualquier Institución.</li><li>Documentos dirigidos a alguna autoridad, o para ser exhibidos dentro de algún procedimiento judicial, arbitral, de mediación o cualquier otra índole.</li></ul></body></html>";
            }
            else { // android
                _htmlVariable = @"<!DOCTYPE html><html> <head><style type = 'text/css'> @font-face{font-family: NexaRegular;src: url('file:///android_asset/fonts/NexaRegular.ttf')}</style></head><body  style=""border:1px solid #A4B11D; margin:0; padding:0; text-align: justify; background-color: #A4B11D; font-family:NexaRegular; font-size: 16;"" > <p>Se brindará la asesoría de forma ilimitada y en caso de representación, aplica precio preferencial en los siguientes servicios:</p><ul style='margin:0px 0px 0px 9px; padding:0px 0px 0px 9px;'><li>Matrimonios: Capitulaciones Matrimoniales, Regímenes Patrimoniales bajo los que se haya contraído el Matrimonio.</li><li>Divorcios: Incausado o Express para la Ciudad de México: Necesario, por Mutuo Consentimiento, etc.</li><li>Pensión alimenticia: Personas que pueden solicitarla y las obligadas a proporcionarla.</li><li>Guarda y custodia de menores: Orientación sobre las personas que cuidan físicamente a los menores.</li><li>Patria Potestad: Derechos y obligaciones de la persona responsable de los menores y casos en los que se pierde. Queda excluida la elaboración de documentos y/o escritos que requieran ser presentados en cualquier tipo de juicio, denuncia, procedimiento, controversia, iniciado por el usuario o que haya sido emplazado, demandado llamado a juicio bajo cualquier figura procesal.</li><li>Testamentos: Tipos de testamentos, personas que puede heredar. Quedan excluidos los actos, hechos u omisiones que sean contrarios al Derecho, a las buenas prácticas profesionales o comerciales, a la moral o las buenas costumbres.</li><li>Sucesiones: Trámite y etapas de las mismas. Queda excluido todo aquello sin limitación alguna que sea contrario a derecho, no se encuentre estrictamente apagado a las legislaciones, disposiciones o normativas aplicables y vigentes en territorio Nacional.</li><li>Contratos de compraventa y/o arrendamiento: Asesoría en dichos contratos. Queda excluido cuando no se proporcione información veraz y oportuna para atender debidamente el asunto o bien por incurrir en información falsa.</li><li>Propiedad en condominio y conflictos vecinales: ¿Cómo presentar una queja ante la Procuraduría Social?, ¿Qué hacer y donde acudir por problemas con vecinos? Queda excluida cualquier solicitud no presentada dentro de las 48 hrs. siguientes a que se reciba algún citatorio, notificación o requerimiento de autoridad para el caso de que se requiera una representación legal, en el entendido de que, para que la Compañía asuma dicha representación deberá aceptar la misma y ponerse de acuerdo previamente sobre honorarios y demás conceptos con el usuario.</li><li>Aclaración y/o Rectificación de nombres erróneos en actas: Asesoría en dichas aclaraciones y/o rectificaciones. Queda excluida cuando asumida la representación, el usuario no informe oportunamente de algún documento, cita, notificación o requerimiento en perjuicio de la Compañía o de los profesionistas que lo representan.</li><li>Casos de homonimia: ¿Cómo solicitar el certificado? Queda excluida cuando el usuario otorgue intervención a un abogado que no sea designado por la Compañía.</li></ul><p>En todos los casos anteriores referentes a la asesoría legal, queda excluido lo siguiente:</p><br><ul style='margin:0px 0px 0px 9px; padding:0px 0px 0px 9px;'><li>Cualquier acto, hecho u omisión que requiera alguno de los servicios que se detallan en el condicionado de este documento en el extranjero.</li><li>Cualquier gasto, gratificación, pago judicial o extrajudicial diferente al pago de honorarios del abogado.</li><li>Cualquier orientación legal sobre materias no especificadas.</li><li>Acciones legales en contra de cualquier Institución.</li><li>Documentos dirigidos a alguna autoridad, o para ser exhibidos dentro de algún procedimiento judicial, arbitral, de mediación o cualquier otra índole.</li></ul></body></html>";
            }

            // The markup is set on the source before the source is given to the web view, so the
            // view is handed a fully filled source.
            _source.Html = _htmlVariable;
            _webView.Source = _source;
            // Adding the view to the layout's children is what makes it appear; until then it
            // exists only in memory.
            webViewLayout.Children.Add(_webView);
        }

        /// <summary>
        /// async void is used because this is an event handler with a void signature; any exception
        /// from the awaited pop cannot be caught by a caller.
        /// </summary>
        private async void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            // Removes the top page of the modal stack, so it closes this page only when it was
            // opened with PushModalAsync and is still the topmost modal page.
            await this.Navigation.PopModalAsync();
        }

        void Button_Clicked(System.Object sender, System.EventArgs e)
        {

            // CrossMessaging.Current returns the platform implementation of the messaging plugin,
            // so the same call works on each platform.
            var phoneDialer = CrossMessaging.Current.PhoneDialer;
            // When the device reports it cannot place calls, the method simply returns: the tap
            // does nothing and the user gets no message.
            if (phoneDialer.CanMakePhoneCall)
            {
                // The number is fixed in code, so changing the contact line means editing this
                // literal; the second argument is the display name passed to the plugin along with
                // the number.
                phoneDialer.MakePhoneCall("5550100000", "CydeLio");
            }
        }
    }
}

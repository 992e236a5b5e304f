// Part of the phone stand-in: reads a page as a person sees it, top to bottom, and numbers what
// one can act on: entries and search bars, buttons, tappable areas, pickers, switches, list rows
// and map pins. Labels, web views (as plain text) and carousel images are shown as they are.
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Xamarin.Forms;
using Xamarin.Forms.Maps;

namespace Phone
{
    /// <summary>Something on the screen one can act on; Row and Tag say which row or pin.</summary>
    sealed record Target(Element Element, int Row = -1, object Tag = null);

    sealed class ScreenReader
    {
        readonly StringBuilder text = new();

        public ScreenReader(Page page)
        {
            text.Append("== ").Append(page?.GetType().Name).Append(" ==\n");
            if (page is ContentPage content)
                Walk(content.Content, "");
        }

        public List<Target> Targets { get; } = new();

        public string Text => text.ToString();

        void Line(string indent, string line) => text.Append(indent).Append(line).Append('\n');

        void Numbered(string indent, Target target, string line)
        {
            Targets.Add(target);
            Line(indent, $"[{Targets.Count}] {line}");
        }

        void Walk(Element element, string indent, bool captioned = false)
        {
            if (element is not View view || !view.IsVisible)
                return;

            if (IsTappable(view) && view is not Button)
            {
                var caption = Caption(view);
                if (caption.Length > 0)
                {
                    Numbered(indent, new Target(view), "tap: " + caption);
                    captioned = true;
                    indent += "    ";
                }
            }

            switch (view)
            {
                case Label label:
                    var words = Words(label);
                    if (!captioned && words.Length > 0)
                        Line(indent, words);
                    break;
                case SearchBar search:
                    Numbered(indent, new Target(search), "search: " + Shown(search.Text, search.Placeholder, false));
                    break;
                case Entry entry:
                    Numbered(indent, new Target(entry), "entry: " + Shown(entry.Text, entry.Placeholder, entry.IsPassword));
                    break;
                case Button button:
                    Numbered(indent, new Target(button), "button: " + Shown(button.Text, ImageName(button.ImageSource), false));
                    break;
                case Picker picker:
                    Numbered(indent, new Target(picker), "picker: " + PickerText(picker));
                    break;
                case Switch toggle:
                    Numbered(indent, new Target(toggle), "switch: " + (toggle.IsToggled ? "on" : "off"));
                    break;
                case WebView web:
                    var page = web.Source switch
                    {
                        HtmlWebViewSource html => PlainText(html.Html),
                        UrlWebViewSource url => url.Url,
                        _ => ""
                    };
                    if (page.Length > 0)
                        Line(indent, "web: " + page);
                    break;
                case ListView list:
                    ReadList(list, indent);
                    break;
                case CarouselView carousel:
                    ReadCarousel(carousel, indent);
                    break;
                case Map map:
                    Line(indent, $"map: {map.Pins.Count} pins");
                    foreach (var pin in map.Pins)
                        Numbered(indent + "  ", new Target(map, Tag: pin), $"pin: {pin.Label} - {pin.Address} ({pin.Position.Latitude}, {pin.Position.Longitude})");
                    break;
                default:
                    foreach (var child in Children(view))
                        Walk(child, indent, captioned);
                    break;
            }
        }

        void ReadList(ListView list, string indent)
        {
            if (list.ItemsSource == null)
                return;
            var cells = list.TemplatedItems;
            for (int i = 0; i < cells.Count; i++)
            {
                var cell = cells[i];
                var row = cell switch
                {
                    ViewCell viewCell => Labels(viewCell.View),
                    TextCell textCell => string.Join(" | ", new[] { textCell.Text, textCell.Detail }.Where(t => !string.IsNullOrEmpty(t))),
                    _ => ""
                };
                Numbered(indent, new Target(list, i, cell), "row: " + row);
                if (cell is ViewCell { View: not null } withView)
                    WalkTappables(withView.View, indent + "    ");
            }
        }

        void ReadCarousel(CarouselView carousel, string indent)
        {
            if (carousel.ItemsSource == null || carousel.ItemTemplate == null)
                return;
            Line(indent, "carousel:");
            foreach (var item in carousel.ItemsSource)
            {
                var template = carousel.ItemTemplate is DataTemplateSelector selector ? selector.SelectTemplate(item, carousel) : carousel.ItemTemplate;
                if (template.CreateContent() is not View view)
                    continue;
                view.BindingContext = item;
                foreach (var image in Descendants(view).OfType<Image>())
                    Line(indent + "  ", "image: " + ImageName(image.Source));
                var words = Labels(view);
                if (words.Length > 0)
                    Line(indent + "  ", words);
            }
        }

        /// <summary>The tappable parts inside a list row, numbered after the row.</summary>
        void WalkTappables(View view, string indent)
        {
            foreach (var part in Descendants(view).Where(v => v != view && IsTappable(v)))
            {
                var caption = Caption(part);
                if (caption.Length > 0)
                    Numbered(indent, new Target(part), "tap: " + caption);
            }
        }

        internal static bool IsTappable(View view) => view.GestureRecognizers.OfType<TapGestureRecognizer>().Any();

        /// <summary>The visible views below view, itself first, in reading order.</summary>
        static IEnumerable<View> Descendants(View view)
        {
            if (view == null || !view.IsVisible)
                yield break;
            yield return view;
            foreach (var child in Children(view))
                foreach (var below in Descendants(child))
                    yield return below;
        }

        /// <summary>The views a scroll view, content view or layout holds.</summary>
        static IEnumerable<View> Children(View view) => view switch
        {
            ScrollView scroll => new[] { scroll.Content },
            ContentView box => new[] { box.Content },
            Layout<View> layout => layout.Children.ToList(),
            _ => Enumerable.Empty<View>()
        };

        static string Labels(View view) =>
            string.Join(" | ", Descendants(view).OfType<Label>().Select(Words).Where(w => w.Length > 0));

        /// <summary>What a tappable area shows: its labels, else its pictures.</summary>
        static string Caption(View view)
        {
            var words = Labels(view);
            if (words.Length > 0)
                return words;
            return string.Join(" ", Descendants(view).OfType<Image>().Select(i => ImageName(i.Source)).Where(n => n.Length > 0));
        }

        static string Words(Label label) => Regex.Replace(label.Text ?? label.FormattedText?.ToString() ?? "", @"\s*\n\s*", " ").Trim();

        static string Shown(string text, string placeholder, bool masked) =>
            string.IsNullOrEmpty(text) ? $"({placeholder})" : masked ? new string('*', text.Length) : text;

        static string PickerText(Picker picker)
        {
            var items = picker.Items;
            var list = items.Count <= 16
                ? string.Join(", ", items.Select((item, i) => $"{i}={item}"))
                : string.Join(", ", items.Take(5).Select((item, i) => $"{i}={item}")) + $", ... {items.Count - 1}={items[^1]}";
            var chosen = picker.SelectedIndex >= 0 && picker.SelectedIndex < items.Count ? items[picker.SelectedIndex] : "-";
            return (string.IsNullOrEmpty(picker.Title) ? "" : picker.Title + " ") + $"selected: {chosen}; items: {list}";
        }

        static string ImageName(ImageSource source) => source switch
        {
            FileImageSource file => file.File ?? "",
            UriImageSource uri => uri.Uri?.ToString() ?? "",
            _ => ""
        };

        static string PlainText(string html)
        {
            if (string.IsNullOrEmpty(html))
                return "";
            var noStyle = Regex.Replace(html, @"<(style|script)[^>]*>.*?</\1>", " ", RegexOptions.Singleline | RegexOptions.IgnoreCase);
            var noTags = Regex.Replace(noStyle, "<[^>]+>", " ");
            return Regex.Replace(WebUtility.HtmlDecode(noTags), @"\s+", " ").Trim();
        }
    }
}

/*
 * Record with string Id, Text and Description, stored by MockDataStore.
 */
namespace ZensaNex.CydeLio.App.Models
{
    public class Item
    {
        public string Id { get; set; }
        public string Text { get; set; }
        public string Description { get; set; }
    }
}

using System.Collections.Generic;
using System.Threading.Tasks;

namespace ZensaNex.CydeLio.App.Services
{
    /// <summary>
    /// A store of items, as MockDataStore keeps them.
    /// </summary>
    public interface IDataStore<T>
    {
        Task<bool> AddItemAsync(T item);
        Task<bool> UpdateItemAsync(T item);
        Task<bool> DeleteItemAsync(T item);
        Task<T> GetItemAsync(string id);
        Task<IEnumerable<T>> GetItemsAsync(bool forceRefresh = false);
    }
}

/*
 * Shape of a refusal body; ApiService.Post copies Message into Errors.
 */
using System.Collections.Generic;

namespace ZensaNex.CydeLio.App.Models
{
    class ErrorLogCollection
    {
        public IEnumerable<ErrorLog> Message { get; set; }
    }
}

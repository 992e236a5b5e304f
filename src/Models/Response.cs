/*
 * Wraps one untyped Result, which callers must cast before use.
 */
using System;

namespace ZensaNex.CydeLio.App.Models
{
    class Response
    {
        public Object Result { get; set; }
    }
}

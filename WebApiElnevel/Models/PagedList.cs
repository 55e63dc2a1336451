/*
 * A page of results; Count is set separately, e.g. 11 for a two-item page.
 */
using System.Collections.Generic;

namespace WebApiElnevel.Models
{
    public class PagedList<T>
    {
        public List<T> Results { get; set; }
        public int Count { get; set; }
    }
}

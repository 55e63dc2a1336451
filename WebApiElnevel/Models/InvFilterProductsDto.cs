/*
 * Carries paging input: page number, page size and a WhithoutPaging flag.
 */
namespace WebApiElnevel.Models
{
    public class InvFilterProductsDto
    {
        public int PageNumber { get; set; }
        public int PageSize { get; set; }
        public bool WhithoutPaging { get; set; }
    }
}

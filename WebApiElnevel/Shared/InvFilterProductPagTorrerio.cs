/*
 * Holds only the WhithoutPaging flag, with no page number or size.
 */
namespace WebApiElnevel.Shared
{
    public class InvFilterProductPagTorrerio
    {
        public bool WhithoutPaging { get; set; }
    }
}

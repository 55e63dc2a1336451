/*
 * Catalogue product row that ApplicationDbContext exposes as its Products set.
 */
namespace WebApiElnevel.Domain.Entities
{
    public class Product
    {
        public int Id { get; set; }
        public string ProductName { get; set; }
        public bool Active { get; set; }
    }
}

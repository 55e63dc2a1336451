/*
 * Describes one inventory product for transfer, mixing XML-attribute fields with plain ones; under
 * XmlSerializer, members marked XmlAttribute are written as attributes of the product element and
 * the rest as child elements.
 */
using System.ComponentModel.DataAnnotations;
using System.Xml.Serialization;

namespace WebApiElnevel.Models
{
    public class InvProductsDto
    {
        [XmlAttribute]
        public int ID { get; set; }
        /// <summary>
        /// StringLength caps Code at 20 characters only when data-annotation validation runs; it
        /// does not truncate the value.
        /// </summary>
        [StringLength(20)]
        [XmlAttribute]
        public string Code { get; set; }
        [StringLength(200)]
        [XmlAttribute]
        public string Name { get; set; }
        [StringLength(50)]
        [XmlAttribute]
        public string Category { get; set; }
        [StringLength(50)]
        [XmlAttribute]
        public string SubCategory { get; set; }
        [StringLength(50)]
        [XmlAttribute]
        public string Description { get; set; }
        [XmlAttribute]
        public decimal Price { get; set; }
        public decimal PriceIVA { get; set; }
        [XmlAttribute]
        public decimal Stock { get; set; }
        public bool HaveTaxes { get; set; }
        [StringLength(200)]
        [XmlAttribute]
        public string Url { get; set; }
        [StringLength(50)]
        [XmlAttribute]
        public string Mark { get; set; }
        /// <summary>
        /// Weight and the three dimensions are decimals with no stated unit.
        /// </summary>
        public decimal Weight { get; set; }
        public decimal Long { get; set; }
        public decimal Width { get; set; }
        public decimal High { get; set; }
        public string NoParte { get; set; }
        public string Script { get; set; }
    }
}

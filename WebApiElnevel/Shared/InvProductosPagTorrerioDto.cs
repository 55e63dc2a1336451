/*
 * Describes one product with pricing, stock, physical, credit and store data, adding list-valued
 * and credit fields to the InvProductsDto set. Members marked XmlAttribute serialize as attributes
 * under XmlSerializer; unmarked ones become child elements.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Xml.Serialization;

namespace WebApiElnevel.Shared
{
    public class InvProductosPagTorrerioDto
    {
        /// <summary>
        /// Both an int ID and a string ProductoID are kept; ProductoID has the same string type as
        /// the key in ImagenesProductosDto and CuotasCreditoDto rows.
        /// </summary>
        [XmlAttribute]
        public int ID { get; set; }
        [XmlAttribute]
        public string ProductoID { get; set; }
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
        /// <summary>
        /// Description allows 2000 characters here, against 50 in InvProductsDto.
        /// </summary>
        [StringLength(2000)]
        [XmlAttribute]
        public string Description { get; set; }
        [XmlAttribute]
        public decimal Price { get; set; }
        public decimal Priceiva { get; set; }
        [XmlAttribute]
        public decimal Stock { get; set; }
        public bool HaveTaxes { get; set; }
        [StringLength(50)]
        [XmlAttribute]
        public string Mark { get; set; }
        public decimal Weight { get; set; }
        public decimal Long { get; set; }
        public decimal Width { get; set; }
        public decimal High { get; set; }
        public string NoParte { get; set; }
        public string Script { get; set; }
        /// <summary>
        /// Imagenes and Cuotas hold plain strings, whereas PrincipalDto carries
        /// ImagenesProductosDto and CuotasCreditoDto rows keyed by ProductoID.
        /// </summary>
        [XmlAttribute]
        public List<string> Imagenes { get; set; }
        [XmlAttribute]
        public decimal Pcredito { get; set; }
        [XmlAttribute]
        public List<string> Cuotas { get; set; }
        public List<string> Tiendas { get; set; }
        public bool VenderSolo { get; set; }
        public decimal Descuento { get; set; }
        [XmlAttribute]
        public decimal Ppromo { get; set; }
        [StringLength(2000)]
        [XmlAttribute]
        public string Caracteristicas { get; set; }
        public string Atributos { get; set; }
        public string Garantias { get; set; }
        public decimal Price_2 { get; set; }
    }
}

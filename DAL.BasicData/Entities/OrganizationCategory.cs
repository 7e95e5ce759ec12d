/*
 * Category of organization structures with create and modify audit columns, plus display settings:
 * a priority, a font size, two colours and a ViewInOrgChart byte.
 */
using System.ComponentModel.DataAnnotations;

namespace DAL.BasicData.Entities
{
    public class OrganizationCategory : CreateModify
    {
        [Key]
        public int OrganizationCategoryCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public int priority { get; set; }
        public int FontSize { get; set; }
        public string Color { get; set; }
        public string FontColor { get; set; }
        public byte ViewInOrgChart { get; set; }
    }
}

/*
 * Job category row, referenced by Position.JobCategoryCode, with English and Arabic names.
 */
using System.ComponentModel.DataAnnotations;

namespace DAL.BasicData.Entities
{
    public class JobCategory
    {
        [Key]
        public int JobCategoryCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}

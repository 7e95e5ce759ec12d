/*
 * Holds a job category's nullable code with its English and Arabic names.
 */
namespace Models.BasicData
{
    public class JobCategoryDto
    {
        public int? JobCategoryCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}

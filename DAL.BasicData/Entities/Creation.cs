/*
 * Base class that adds only nullable creator and creation time columns.
 */
using System;

namespace DAL.BasicData.Entities
{
    public class Creation
    {
        public int? CreatedBy { get; set; }
        public DateTime? CreationDate { get; set; }
    }
}

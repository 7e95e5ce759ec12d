/*
 * Base class that adds nullable creator, creation time, modifier and modification time columns to
 * entities.
 */
using System;

namespace DAL.BasicData.Entities
{
    public class CreateModify
    {
        public int? CreatedBy { get; set; }
        public DateTime? CreationDate { get; set; }
        public int? ModifiedBy { get; set; }
        public DateTime? ModificationDate { get; set; }
    }
}

/*
 * Religion row whose byte key is generated by the database, so codes can only run from 0 to 255;
 * MDT is an extra nullable timestamp.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.BasicData.Entities
{
    public class Religion
    {
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public byte ReligionCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public DateTime? MDT { get; set; }
    }
}

/*
 * Employee row whose code is not database generated, so whoever adds a row supplies EmployeeCode.
 * Position, structure and country are held as plain values, with no navigation properties or
 * foreign key attributes.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.BasicData.Entities
{
    public class Employee
    {
        [Key, DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int EmployeeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public DateTime? HiringDate { get; set; }
        public string PositionCode { get; set; }
        public int? OrganizationStructureId { get; set; }
        public int? CountryCode { get; set; }
    }
}

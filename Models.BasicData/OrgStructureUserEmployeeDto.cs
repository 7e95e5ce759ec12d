/*
 * Links a security user to an employee within an organization structure unit, with names, a
 * selection flag, audit data and nested privilege and employee lists.
 */
using FluentValidation;
using System.Collections.Generic;

namespace Models.BasicData
{
    public class OrgStructureUserEmployeeDto
    {
        /// <summary>
        /// Only Audit is created here, with both creation fields null; the two lists stay null
        /// until assigned.
        /// </summary>
        public OrgStructureUserEmployeeDto()
        {
            this.Audit = new CreationDto();
        }

        public List<OrgStructureUserPrivilegeDto> OrgStructureUserPrivilegeList { get; set; }

        public int OrgStructureUserEmployeeId { get; set; }
        public int SecurityUserCode { get; set; }
        public int EmployeeCode { get; set; }
        public int OrganizationStructureCode { get; set; }
        public string EmployeeName { get; set; }
        public string EmployeeNameAr { get; set; }
        public bool IsSelected { get; set; }
        public CreationDto Audit { get; set; }

        public List<OrgStructureUserEmployeeDto> OrgStructureUserEmployeeList { get; set; }

    }
} 

/*
 * Serves HTTP endpoints that save and read the links between a user, organization structures,
 * employees and privileges, using the injected privilege application service. Post stamps creation
 * audit data on the whole request and on every item in its two lists before one Save call. The two
 * GET actions pass query-string values straight to the service.
 */
using System;
using System.Threading.Tasks;
using BLL.BasicData._IAppServices;
using Microsoft.AspNetCore.Mvc;
using Models.BasicData;
using SharedKernel.Global.Filters;

namespace API.BasicData.Controllers
{
    [Route("[controller]")]
    [ApiController]
    public class OrganizationStructureUserPrivilegeController : DALTATOControllerBaseController
    {
        private readonly IOrganizationStructureUserPrivilegeAppService _appService;

        public OrganizationStructureUserPrivilegeController(IOrganizationStructureUserPrivilegeAppService appService)
        {
            _appService = appService;
        }

        [DALTATOAuthorizationAction]
        [HttpPost]
        public async Task<IActionResult> Post([FromBody] OrgStructureUserEmployeeDto value)
        {
            try
            {
                _appService.LogData = DAL.BasicData.LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName,
                    IsAuditingDataEnabled);
                // The parent DTO and each entry of OrgStructureUserEmployeeList and
                // OrgStructureUserPrivilegeList get their own CreationDto built from the same
                // ActionBy and ActionDate. A null list makes its foreach throw, and the catch
                // returns that as a 500 problem.
                value.Audit = CreationDto.CreateFactory(ActionBy, ActionDate,
                    CreationDto.FillOptions.CreationProperties);
                foreach (var item in value.OrgStructureUserEmployeeList)
                {
                    item.Audit = CreationDto.CreateFactory(ActionBy, ActionDate,
                        CreationDto.FillOptions.CreationProperties);
                }
                foreach (var item in value.OrgStructureUserPrivilegeList)
                {
                    item.Audit = CreationDto.CreateFactory(ActionBy, ActionDate,
                        CreationDto.FillOptions.CreationProperties);
                }
                // Save takes no id here, unlike the Save calls in the other controllers.
                await _appService.Save(value);
                return Ok(value);
            }
            catch (Exception ex)
            {
                return Problem(null, null, 500, ex.Message);
            }
        }

        [HttpGet]
        [Route("GetOrganizationStructureIdz")]
        public async Task<IActionResult> GetOrganizationStructureIdz(int userId)
        {
            try
            {
                // userId binds from the query string and defaults to 0 when omitted.
                return Ok(await _appService.GetOrganizationStructureIdz(userId));
            }
            catch (Exception ex)
            {
                return Problem(null, null, 500, ex.Message);
            }
        }

        [HttpGet]
        [Route("GetOrganizationStructureUserEmployees")]
        public async Task<IActionResult> GetOrganizationStructureUserEmployees(int userId, string organizationStructureIdz, string country)
        {
            try
            {
                return Ok(await _appService.GetOrgStructureUserEmployees(userId, organizationStructureIdz, country));
            }
            catch (Exception ex)
            {
                return Problem(null, null, 500, ex.Message);
            }
        }

    }
}

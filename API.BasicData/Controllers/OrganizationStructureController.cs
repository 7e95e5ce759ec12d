/*
 * Serves HTTP endpoints for the organization structure hierarchy and passes every action to the
 * injected structure application service. Alongside list, by-id, create, update and delete, it has
 * query-string GET actions. These move a node under a new parent, fetch the next code under a
 * parent, build a chart optionally narrowed by group, find the category for the next structure and
 * list structures by group. Writes set LogData before their try block and then call Save or
 * Remove. Each service call sits inside a try that maps any exception to a 500 problem titled with
 * its message.
 */
namespace API.BasicData.Controllers
{
    using BLL.BasicData._IAppServices;
    using System.Net;
    using NodaTime;
    using System;
    using System.Collections.Generic;
    using DAL.BasicData;
    using Microsoft.AspNetCore.Mvc;
    using Models.BasicData;
    using SharedKernel.Global;
    using SharedKernel.Global.Filters;
    using System.Threading.Tasks;
    using BLL.BasicData.AppServices;

    [Route("[controller]")]
    [ApiController]
    public class OrganizationStructureController : DALTATOControllerBaseController
    {
        private readonly IOrganizationStructureAppService _appService;

        public OrganizationStructureController(IOrganizationStructureAppService appService)
        {
            _appService = appService;
        }
        [HttpGet]
        public async Task<IActionResult> Get()
        {
            try
            {
                return Ok(await _appService.GetAll());
            }
            catch (Exception ex)
            {
                return Problem(null, null, 500, ex.Message);
            }
        }

        [HttpGet("{id}")]
        public async Task<IActionResult> Get(int id)
        {
            try
            {
                return Ok(await _appService.GetById(id));
            }
            catch (Exception ex)
            {
                return Problem(null, null, 500, ex.Message);
            }
        }

        [DALTATOAuthorizationAction]
        [HttpPut("{id}")]
        public async Task<IActionResult> Put(int id, [FromBody] OrganizationStructureDto value)
        {

              // Audit and LogData are both assigned before the try, so a failure in either escapes
              // this action instead of becoming the 500 problem.
              value.Audit = CreateModifyDto.CreateFactory(ActionBy, ActionDate, CreateModifyDto.FillOptions.ModificationProperties);

              _appService.LogData = LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
              try
              {
                  await _appService.Save(value, id);
                  return Ok(value);
              }
              catch (Exception ex)
              {
                  return Problem(null, null, 500, ex.Message);
              }


        }

        [DALTATOAuthorizationAction]
        [HttpPost]
        public async Task<IActionResult> Post([FromBody] OrganizationStructureDto value)
        {
              value.Audit = CreateModifyDto.CreateFactory(ActionBy, ActionDate, CreateModifyDto.FillOptions.CreationProperties);

              _appService.LogData = LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
              try
              {
                  // Create goes through the same Save as Put, with 0 in place of the route id.
                  await _appService.Save(value, 0);
                  return Ok(value);
              }
              catch (Exception ex)
              {
                  return Problem(null, null, 500, ex.Message);
              }
        }

        [DALTATOAuthorizationAction]
        [HttpDelete("{id}")]
        public async Task<IActionResult> Delete(int id)
        {
            // Remove takes only the id, so the caller details reach the service only through this
            // property, which is set beforehand.
            _appService.LogData = LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
            try
            {
                await _appService.Remove(id);
                return Ok(HttpStatusCode.OK);
            }
            catch (Exception ex)
            {
                return Problem(null, null, 500, ex.Message);
            }
        }

        /// <summary>
        /// Unlike the other writes, this is a GET whose two ints bind from the query, e.g.
        /// ?organizationStructureId=12&amp;newParentCode=3. It sets no LogData before the call but
        /// still carries DALTATOAuthorizationAction.
        /// </summary>
        [DALTATOAuthorizationAction]
        [HttpGet]
        [Route("ChangeParentOrganizationStructure")]
        public async Task<IActionResult> ChangeParentOrganizationStructure(int organizationStructureId, int newParentCode)
        {
            try
            {
                // Returns whatever the service produces for the move instead of echoing the input.
                return Ok(await _appService.ChangeParentOrganizationStructure(organizationStructureId, newParentCode));
            }
            catch (Exception ex)
            {
                return Problem(null, null, 500, ex.Message);
            }
        }


        [HttpGet]
        [Route("GetNextCodeByParent")]
        public async Task<IActionResult> GetNextCodeByParent(int parentId)
        {
            try
            {
                return Ok(await _appService.GetNextCodeByParent(parentId));
            }
            catch (Exception ex)
            {
                return Problem(null, null, 500, ex.Message);
            }
        }

        [HttpGet]
        [Route("GetOrganizationStructureChart")]
        public async Task<IActionResult> GetOrganizationStructureChart(int organizationStructureId, int? groupId)
        {
            try        
            {
                return Ok(await _appService.GetOrganizationStructureChart(organizationStructureId, groupId));
            }
            catch (Exception ex)
            {
                return Problem(null, null, 500, ex.Message);
            }
        }

        [HttpGet]
        [Route("GetCategoryToNextStructure")]
        public async Task<IActionResult> GetCategoryToNextStructure(int organizationStructureId)
        {
            try
            {
                return Ok(await _appService.GetCategoryToNextStructure(organizationStructureId));
            }
            catch (Exception ex)
            {
                return Problem(null, null, 500, ex.Message);
            }
        }

        [HttpGet]
        [Route("GetOrganizationStructureWithGroups")]
        public async Task<IActionResult> GetOrganizationStructureWithGroups(int groupId)
        {
            try
            {
                return Ok(await _appService.GetOrganizationStructureWithGroups(groupId));
            }
            catch (Exception ex)
            {
                return Problem(null, null, 500, ex.Message);
            }
        }


    }

}

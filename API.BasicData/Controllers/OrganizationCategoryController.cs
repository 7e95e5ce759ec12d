/*
 * Serves HTTP endpoints for organization categories and passes each request to the injected
 * category application service. Besides the list and by-id reads, it offers a POST quick search
 * that takes its criteria from the request body. Put and Post stamp the incoming DTO's Audit with
 * ActionBy and ActionDate from the base controller, set the service's LogData and then call Save.
 * Delete sets LogData and calls Remove. Any exception inside a try block becomes a 500 problem
 * response titled with the exception message.
 */
namespace API.BasicData.Controllers
{
    using BLL.BasicData._IAppServices;
    using Microsoft.AspNetCore.Mvc;
    using Models.BasicData;
    using SharedKernel.Global.Filters;
    using SST.ExtensionMethods;
    using System;
    using System.Net;
    using System.Threading.Tasks;

    [Route("[controller]")]
    [ApiController]
    public class OrganizationCategoryController : DALTATOControllerBaseController
    {
        private readonly IOrganizationCategoryAppService _appService;

        public OrganizationCategoryController(IOrganizationCategoryAppService appService)
        {
            _appService = appService;
        }


        /// <summary>
        /// With the controller route this maps to POST
        /// /OrganizationCategory/SearchOrganizationCategory, and the BasicQuickSearchDto is read
        /// from the JSON body.
        /// </summary>
        [HttpPost]
        [Route("SearchOrganizationCategory")]
        public async Task<IActionResult> SearchOrganizationCategory([FromBody] BasicQuickSearchDto search)
        {
            try
            {
                return Ok(_appService.SearchOrganizationCategory(search));
            }
            catch (Exception ex)
            {
                return Problem(null, null, 500, ex.Message);
            }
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

        /// <summary>
        /// The write actions carry DALTATOAuthorizationAction; the read and search actions do not.
        /// </summary>
        [DALTATOAuthorizationAction]
        [HttpPut("{id}")]
        public async Task<IActionResult> Put(int id, [FromBody] OrganizationCategoryDto value)
        {
            // This runs before the try block, so an exception while building the audit data is not
            // turned into the 500 problem response. ModificationProperties selects the
            // modification fields for an update.
            value.Audit = CreateModifyDto.CreateFactory(ActionBy, ActionDate, CreateModifyDto.FillOptions.ModificationProperties);
            try
            {
                _appService.LogData = DAL.BasicData.LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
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
        public async Task<IActionResult> Post([FromBody] OrganizationCategoryDto value)
        {
             // This is the same stamping as Put, but CreationProperties selects the creation
             // fields, and Save then gets 0 instead of a route id.
             value.Audit = CreateModifyDto.CreateFactory(ActionBy, ActionDate, CreateModifyDto.FillOptions.CreationProperties);
            try
            {
                _appService.LogData = DAL.BasicData.LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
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
            try
            {
                _appService.LogData = DAL.BasicData.LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                await _appService.Remove(id);
                // Returns the OK status code value as the body once Remove completes without
                // throwing.
                return Ok(HttpStatusCode.OK);
            }
            catch (Exception ex)
            {
                return Problem(null, null, 500, ex.Message);
            }
        }


    }

}

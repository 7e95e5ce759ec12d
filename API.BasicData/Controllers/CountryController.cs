/*
 * Exposes HTTP endpoints for country records. Each action makes one call on the injected country
 * application service and wraps the outcome as an action result. Reads go straight to GetAll or
 * GetById. Writes first assign the service's LogData from the base controller's request details
 * and then call Save or Remove, so LogData must be set on the service before each write. Every
 * action catches any exception and returns a 500 problem response whose title is the exception
 * message.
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
    public class CountryController : DALTATOControllerBaseController
    {
        /// <summary>
        /// Injected through the constructor and used by every action; the write actions also assign
        /// its LogData property.
        /// </summary>
        private readonly ICountryAppService _appService;

        public CountryController(ICountryAppService appService)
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
                // Problem(detail, instance, statusCode, title) gets null detail and instance,
                // status 500 and ex.Message as title, so a failing GetAll reaches the client as a
                // 500 whose title is the service's message.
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
        public async Task<IActionResult> Put(int id, [FromBody] CountryDto value)
        {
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
        public async Task<IActionResult> Post([FromBody] CountryDto value)
        {
            try
            {
                _appService.LogData = DAL.BasicData.LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                // Post uses the same Save as Put, but passes 0 where Put passes the route id.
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
                // The body is the HttpStatusCode.OK value itself, not the removed record.
                return Ok(HttpStatusCode.OK);
            }
            catch (Exception ex)
            {
                return Problem(null, null, 500, ex.Message);
            }
        }
    }

}

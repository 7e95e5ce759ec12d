/*
 * Provides create, read, update and delete endpoints for religions keyed by a byte id. Reads call
 * the service directly, and writes first store header-derived audit data in the service's LogData.
 * Every action maps exceptions to a 500 problem response.
 */
using BLL.BasicData._IAppServices;
using DAL.BasicData;
using Microsoft.AspNetCore.Mvc;
using Models.BasicData;
using System;
using System.Net;
using System.Threading.Tasks;

namespace API.BasicData.Controllers
{
    [Route("[controller]")]
    [ApiController]
    public class ReligionController : DALTATOControllerBaseController
    {
        private readonly IReligionAppServices _appService;

        public ReligionController(
            IReligionAppServices appService)
        {
            _appService = appService;
        }

        [HttpGet]
        public async Task<IActionResult> Get()
        {
            try
            {
                var retVal = await _appService.GetAll();
                return Ok(retVal);
            }
            catch (Exception e)
            {
                return Problem(null, null, 500, e.Message);
            }
        }

        [HttpGet("{id}")]
        public async Task<IActionResult> Get(Byte id)
        {
            try
            {
                var retVal = await _appService.GetById(id);
                return Ok(retVal);
            }
            catch (Exception e)
            {
                return Problem(null, null, 500, e.Message);
            }
        }
        [HttpPut("{id}")]
        public async Task<IActionResult> Put(Byte id, ReligionDto value)
        {
            try
            {
                _appService.LogData = LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                // Put passes the route id to Save separately from the body, and the response
                // echoes the body as sent.
                await _appService.Save(value, id);
                return Ok(value);
            }
            catch (Exception e)
            {
                return Problem(null, null, 500, e.Message);
            }
        }

        [HttpPost]
        public async Task<IActionResult> Post([FromBody] ReligionDto value)
        {
            try
            {
                _appService.LogData = LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                await _appService.Save(value);
                return Ok(value);
            }
            catch (Exception e)
            {
                return Problem(null, null, 500, e.Message);
            }
        }
        [HttpDelete("{id}")]
        public async Task<IActionResult> Delete(Byte id)
        {
            try
            {
                // LogData is reassigned on each write call, so this request's headers replace
                // whatever value the service's property held before.
                _appService.LogData = LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                await _appService.Remove(id);
                // Answers 200 with the HttpStatusCode enum as the body once Remove completes.
                return Ok(HttpStatusCode.OK);
            }
            catch (Exception e)
            {
                return Problem(null, null, 500, e.Message);
            }
        }
    }
}

/*
 * Exposes Condition records over HTTP by passing each request to an injected IConditionAppService.
 * Reads go straight to GetAll or GetById, while PUT, POST and DELETE carry
 * DALTATOAuthorizationAction and first stamp the service's LogData with caller details from the
 * base controller. Only then do they call Save or Remove. Every action turns any exception into a
 * 500 problem response.
 */
using BLL.BasicData._IAppServices;
using DAL.BasicData;
using Microsoft.AspNetCore.Mvc;
using Models.BasicData;
using SharedKernel.Global.Filters;
using System;
using System.Net;
using System.Threading.Tasks;

namespace API.BasicData.Controllers
{
    [Route("[controller]")]
    [ApiController]
    public class ConditionController : DALTATOControllerBaseController
    {
        /// <summary>
        /// One service instance per controller; write actions overwrite its LogData on every
        /// request.
        /// </summary>
        private readonly IConditionAppService _appService;

        public ConditionController(IConditionAppService appService)
        {
            _appService = appService;
        }

        // GET: Condition
        [HttpGet]
        public async Task<IActionResult> Get()
        {
            try
            {
                return Ok(await _appService.GetAll());
            }
            catch (Exception e)
            {
                // Positional arguments put e.Message in the problem's title, with detail and
                // instance left null.
                return Problem(null, null, 500, e.Message);
            }
        }

        // GET: Condition/5
        [HttpGet("{id}")]
        public async Task<IActionResult> Get(int id)
        {
            try
            {
                return Ok(await _appService.GetById(id));
            }
            catch (Exception e)
            {
                return Problem(null, null, 500, e.Message);
            }
        }

        // PUT: Condition/5
        [DALTATOAuthorizationAction]
        [HttpPut("{id}")]
        public async Task<IActionResult> Put(int id, ConditionDto value)
        {
            try
            {
                // Assigned before Save so the service receives this request's caller and auditing
                // flag.
                _appService.LogData = LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);

                await _appService.Save(value, id);

                // Responds with the same DTO object that was passed to Save.
                return Ok(value);
            }
            catch (Exception e)
            {
                return Problem(null, null, 500, e.Message);
            }
        }

        // POST: Condition
        [DALTATOAuthorizationAction]
        [HttpPost]
        public async Task<IActionResult> Post([FromBody] ConditionDto value)
        {
            try
            {
                _appService.LogData = LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);

                // Passes 0 as the id, where PUT passes the route id, so one Save method serves
                // both create and update.
                await _appService.Save(value, 0);

                return Ok(value);
            }
            catch (Exception e)
            {
                return Problem(null, null, 500, e.Message);
            }
        }

        // Delete: Condition/5
        [DALTATOAuthorizationAction]
        [HttpDelete("{id}")]
        public async Task<IActionResult> Delete(int id)
        {
            try
            {
                _appService.LogData = LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);

                await _appService.Remove(id);

                // The body is the HttpStatusCode.OK enum value, not an empty response.
                return Ok(HttpStatusCode.OK);
            }
            catch (Exception e)
            {
                return Problem(null, null, 500, e.Message);
            }
        }
    }
}

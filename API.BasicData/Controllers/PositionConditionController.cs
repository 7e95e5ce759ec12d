/*
 * Exposes HTTP endpoints for position conditions, passing reads, saves and deletes to the injected
 * position-condition service. The condition-category service is used only for the category
 * fallback. Comma-separated category ids arrive as query strings and are parsed into integer lists
 * before the service call. Every action turns any exception into a 500 problem response whose
 * title is the exception message.
 */
using BLL.BasicData._IAppServices;
using DAL.BasicData;
using Microsoft.AspNetCore.Mvc;
using Models.BasicData;
using Models.BasicData.Resource;
using SharedKernel.Global;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;

namespace API.BasicData.Controllers
{
    [Route("[controller]")]
    [ApiController]
    public class PositionConditionController : DALTATOControllerBaseController
    {
        private readonly IPositionConditionAppService _appService;
        private readonly IConditionCategoryAppService _appServiceConditionCategory;
        public PositionConditionController(IPositionConditionAppService appService,
            IConditionCategoryAppService appServiceConditionCategory)
        {
            _appService = appService;
            _appServiceConditionCategory= appServiceConditionCategory;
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
                // The positional arguments are detail, instance, statusCode and title. The client
                // therefore gets a ProblemDetails body with status 500 and the exception message
                // as its title.
                return Problem(null, null, 500, e.Message);
            }
        }

        [HttpGet("{id}")]
        public async Task<IActionResult> Get(int id)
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

        [HttpPost]
        public async Task<IActionResult> Post([FromBody] List<PositionConditionDto> lstPositionCondition, string strConditionCategoryIdz)
        {
            try
            {
                // The caller's audit headers are packed into LogData and stored on the service
                // before Save. The save call then runs with this request's values set on that
                // service instance.
                _appService.LogData = LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
               
                // A value such as "3,5" becomes [3, 5]. A null parameter, or an empty or
                // non-numeric entry such as "3,,5", throws, and the catch reports that as a 500.
                List<int> lstConditionCategoryidz = strConditionCategoryIdz.Split(',').Select(int.Parse).ToList();

                var isSuccess = await _appService.Save(lstPositionCondition, lstConditionCategoryidz);
                // Save reports its outcome as a code: 1 maps to a partial-success message, 2 to
                // full success and any other value to failure. All three outcomes are sent with
                // status 200.
                if (isSuccess == 1)
                {
                    return Ok(BasicDataCommonRes.SaveSuccessWithErrorinSomeRows);
                }
                else if (isSuccess == 2)
                {
                    return Ok(BasicDataCommonRes.SaveSuccess);
                }
                else
                {
                    return Ok(BasicDataCommonRes.SaveFailed);
                }
            }
            catch (Exception e)
            {
                return Problem(null, null, 500, e.Message);
            }
        }

        [HttpDelete("{id}")]
        public async Task<IActionResult> Delete(int id)
        {
            try
            {
                await _appService.Remove(id);
                // The response body is the HttpStatusCode enum value rather than the removed
                // entity.
                return Ok(HttpStatusCode.OK);
            }
            catch (Exception e)
            {
                return Problem(null, null, 500, e.Message);
            }
        }

        [HttpGet]
        [Route("GetPositionCondition")]
        public async Task<IActionResult> GetPositionCondition(String positionCode, string conditionCategoryIdz)
        {
            try
            {
                List<int> lstConditionCategoryidz = new List<int>();
                // An absent or empty parameter leaves the list empty, which triggers the fallback
                // below.
                if (!string.IsNullOrEmpty(conditionCategoryIdz))
                {
                   lstConditionCategoryidz = conditionCategoryIdz.Split(',').Select(int.Parse).ToList();
                }
                if( lstConditionCategoryidz == null || lstConditionCategoryidz.Count == 0)
                {
                    // The fallback looks up the category ids linked to the position and loads
                    // those categories. It then uses each category's ConditioncategoryCode as the
                    // filter list, with 0 where the code is null.
                    List<int> lstPositionConditionCategoryIdz = await this._appService.GetConditionCategoryForPosition(positionCode);
                    var lstCategories = await this._appServiceConditionCategory.GetByConditionCategoryIdz(lstPositionConditionCategoryIdz);
                    lstConditionCategoryidz = lstCategories.Select(p => p.ConditioncategoryCode ?? 0).ToList();
                }
                var retVal = await _appService.GetPositionConditionToPosition(positionCode, lstConditionCategoryidz);
                return Ok(retVal);
            }
            catch (Exception e)
            {
                return Problem(null, null, 500, e.Message);
            }
        }
        [HttpGet]
        [Route("GetAllConditionCategoryByPositionCode")]
        public async Task<IActionResult> GetAllConditionCategoryByPositionCode(String positionCode)
        {
            try
            {
                var retVal = await _appService.GetAllConditionCategoryByPositionCode(positionCode);
                return Ok(retVal);
            }
            catch (Exception e)
            {
                return Problem(null, null, 500, e.Message);
            }
        }

    }
}

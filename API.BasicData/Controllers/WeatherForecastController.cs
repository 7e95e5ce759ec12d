/*
 * Returns five sample forecasts with random temperatures and summaries. It also writes debug
 * messages through an injected typed logger and through one created from the logger factory.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Linq;

namespace API.BasicData.Controllers
{
    [ApiController]
    [Route("[controller]")]
    public class WeatherForecastController : ControllerBase
    {
        private static readonly string[] Summaries = new[]
        {
            "Freezing", "Bracing", "Chilly", "Cool", "Mild", "Warm", "Balmy", "Hot", "Sweltering", "Scorching"
        };

        private readonly ILogger<WeatherForecastController> _logger;
        private ILoggerFactory _Factory;

        public WeatherForecastController(ILoggerFactory factory,ILogger<WeatherForecastController> logger)
        {
            _logger = logger;
            _Factory = factory;
        }

        [HttpGet]
        public IEnumerable<WeatherForecast> Get()
        {
            // The factory logger uses the category "WeatherForecast", while _logger's category is
            // the full controller type name, so the two sets of messages can be filtered
            // separately.
            ILogger factoryLogger = _Factory.CreateLogger("WeatherForecast");
            _logger.LogDebug("From direct dependency injection");
            factoryLogger.LogDebug("From dependency injection factory");
            _logger.LogDebug("From sevices");
            var rng = new Random();
            // Each of the five items is dated 1 to 5 days after the local now. Next(-20, 55)
            // yields -20 to 54, and ToArray fixes the random values once.
            return Enumerable.Range(1, 5).Select(index => new WeatherForecast
            {
                Date = DateTime.Now.AddDays(index),
                TemperatureC = rng.Next(-20, 55),
                Summary = Summaries[rng.Next(Summaries.Length)]
            })
            .ToArray();
        }
    }
}

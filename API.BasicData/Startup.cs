/*
 * Registers controllers, FluentValidation, both database connections and one scoped app service
 * per interface, then builds the request pipeline. Before any route is mapped, Configure creates
 * the BasicData and Logging databases if they are missing, so both connection strings must be in
 * configuration.
 */
using BLL.BasicData._IAppServices;
using BLL.BasicData.AppServices;
using DAL.BasicData;
using FluentValidation;
using FluentValidation.AspNetCore;
using Logging;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Models.BasicData;

namespace API.BasicData
{
    public class Startup
    {
        public Startup(IConfiguration configuration)
        {
            Configuration = configuration;
        }

        public IConfiguration Configuration { get; }

        // This method gets called by the runtime. Use this method to add services to the container.
        public void ConfigureServices(IServiceCollection services)
        {
            services.AddControllers();
            // Makes MVC run the registered validators during model binding and put their errors
            // into ModelState; the next line registers each validator in the assembly that holds
            // CountryValidator.
            services.AddFluentValidationAutoValidation();
            services.AddValidatorsFromAssemblyContaining<CountryValidator>();

            services.AddDbContext<BasicDataContext>(options => options.UseSqlServer(Configuration.GetConnectionString("BasicData")));
            // A new repository is built for each request scope, using the Logging connection
            // string.
            services.AddScoped(_ => new AuditingDataRepository(Configuration.GetConnectionString("Logging")));

            // These services are scoped like the context, so within one request they all share one
            // BasicDataContext, including the IConditionCategoryAppService given to
            // PositionConditionAppService.
            services.AddScoped<ICountryAppService, CountryAppService>();
            services.AddScoped<IReligionAppServices, ReligionAppService>();
            services.AddScoped<IConditionAppService, ConditionAppService>();
            services.AddScoped<IConditionCategoryAppService, ConditionCategoryAppService>();
            services.AddScoped<IPositionAppService, PositionAppService>();
            services.AddScoped<IPositionConditionAppService, PositionConditionAppService>();
            services.AddScoped<IOrganizationCategoryAppService, OrganizationCategoryAppService>();
            services.AddScoped<IOrganizationGroupAppService, OrganizationGroupAppService>();
            services.AddScoped<IOrganizationStructureAppService, OrganizationStructureAppService>();
            services.AddScoped<IOrganizationStructureUserPrivilegeAppService, OrganizationStructureUserPrivilegeAppService>();
        }

        // This method gets called by the runtime. Use this method to configure the HTTP request pipeline.
        public void Configure(IApplicationBuilder app, IWebHostEnvironment env)
        {
            if (env.IsDevelopment())
            {
                app.UseDeveloperExceptionPage();
            }

            // The context is scoped, so it is resolved from a scope made here and disposed with it
            // before any request starts.
            using (var scope = app.ApplicationServices.CreateScope())
            using (var logContext = new LogContext(Configuration.GetConnectionString("Logging")))
            {
                // EnsureCreated makes the database and its tables only when the database is
                // missing; an existing one is left unchanged, and no migrations run.
                scope.ServiceProvider.GetRequiredService<BasicDataContext>().Database.EnsureCreated();
                logContext.Database.EnsureCreated();
            }

            // Routing goes before authorization and endpoints so that both see the matched
            // endpoint.
            app.UseRouting();

            app.UseAuthorization();

            app.UseEndpoints(endpoints =>
            {
                endpoints.MapControllers();
            });
        }
    }
}

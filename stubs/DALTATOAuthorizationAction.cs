// Stand-in for SharedKernel.Global.Filters.DALTATOAuthorizationAction: the authorization service is
// not rebuilt here, so this filter lets every request through.
using Microsoft.AspNetCore.Mvc.Filters;

namespace SharedKernel.Global.Filters
{
    public class DALTATOAuthorizationAction : ActionFilterAttribute
    {
    }
}

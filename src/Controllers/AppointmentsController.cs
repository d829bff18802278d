/*
 * Declares an empty Web API controller with no actions.
 */
using DriverSignInAPI.Models;
using System.Data.SqlClient;
using System.Web.Http;

namespace DriverSignInAPI.Controllers
{
    public class AppointmentsController : ApiController
    {
    }
}

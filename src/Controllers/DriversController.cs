/*
 * Serves two GET endpoints under api/drivers that look up dock appointments by order number in SQL
 * Server. GetOrder returns the first matching appointment's driver and equipment values as a
 * DockAppointment. Login counts appointments matching all four check-in values from the query
 * string and returns that count. Both open a fresh connection per request from the shared
 * AppDatabase connection string and run parameterized SQL held in Queries.
 */
using DriverSignInAPI.Models;
using System;
using System.Configuration;
using System.Data.SqlClient;
using System.Linq;
using System.Net.Http;
using System.Web.Http;

namespace DriverSignInAPI.Controllers
{
    [RoutePrefix("api/drivers")]
    public class DriversController : ApiController
    {
        /// <summary>
        /// Read once when the type initializes; a missing AppDatabase entry makes this throw and
        /// fails every request to this controller.
        /// </summary>
        private static readonly string CONNECTION_STRING = ConfigurationManager.ConnectionStrings["AppDatabase"].ConnectionString;

        [HttpGet]
        [Route("{orderNumber}")]
        public IHttpActionResult GetOrder(string orderNumber)
        {
            using (var sqlConnection = new SqlConnection(CONNECTION_STRING))
            {
                sqlConnection.Open();
                using (var command = new SqlCommand(Queries.GET_DOCK_ORDER, sqlConnection))
                {
                    command.Parameters.Add(new SqlParameter("@OrderNumber", orderNumber));
                    using (var reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            if (reader.HasRows)
                            {
                                // Ordinals follow GET_DOCK_ORDER's select list: 1 DriverName, 2
                                // EquipmentNumber, 3 DriverLicenseNumber; GetString throws if a
                                // column is NULL.
                                DockAppointment dockAppointment = new DockAppointment() {
                                    OrderNumber = orderNumber,
                                    DriverName = reader.GetString(1),
                                    DriverLicenseNumber = reader.GetString(3),
                                    EquipmentNumber = reader.GetString(2)
                                };
                                // Returns on the first row, so further appointments for the same
                                // order are ignored.
                                return Ok(dockAppointment);
                            }
                        }
                    }
                }
            }
            // No matching row yields 200 with an empty body rather than 404.
            return Ok();
        }

        [HttpGet]
        [Route("checkIn")]
        public IHttpActionResult Login()
        {
            var query = Request.GetQueryNameValuePairs();
            // A missing key gives a default pair whose Value is null, which the check below turns
            // into 400.
            string orderNumber = query.FirstOrDefault(x => x.Key == "orderNumber").Value;
            string driverName = query.FirstOrDefault(x => x.Key == "driverName").Value;
            string licenseNum = query.FirstOrDefault(x => x.Key == "licenseNumber").Value;
            string trailerNum = query.FirstOrDefault(x => x.Key == "trailerNumber").Value;
            if (orderNumber == null || driverName == null || licenseNum == null || trailerNum == null)
            {
                return BadRequest();
            }
            using (var sqlConnection = new SqlConnection(CONNECTION_STRING))
            {
                sqlConnection.Open();
                using (var command = new SqlCommand(Queries.GET_DOCK_APPOINTMENT, sqlConnection))
                {
                    command.Parameters.Add(new SqlParameter("@OrderNumber", orderNumber));
                    command.Parameters.Add(new SqlParameter("@DriverName", driverName));
                    command.Parameters.Add(new SqlParameter("@LicenseNumber", licenseNum));
                    command.Parameters.Add(new SqlParameter("@TrailerNumber", trailerNum));
                    // COUNT returns one row even with no matches, so ExecuteScalar yields a
                    // number: 0 means no appointment matches all four values, 1 one match.
                    int orderCount = Convert.ToInt32(command.ExecuteScalar().ToString());
                    return Ok(orderCount);                
                }
            }
        }
    }
}

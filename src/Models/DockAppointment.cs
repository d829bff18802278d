/*
 * Carries the order, driver and equipment values that GetOrder returns as JSON.
 */
using System.Web;

namespace DriverSignInAPI.Models
{
    public class DockAppointment
    {
        public string OrderNumber { get; set; }
        public string DriverName { get; set; }
        public string DriverLicenseNumber { get; set; }
        public string EquipmentNumber { get; set; }
    }
}

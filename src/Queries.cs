/*
 * Holds the SQL DriversController runs. Both join DockAppointment to DockAppointmentDetail on
 * warehouse, facility, dock and appointment number, filter on the detail's order number, and read
 * WITH (NOLOCK), so they may see uncommitted rows.
 */
namespace DriverSignInAPI
{
    public static class Queries
    {
        public const string GET_DOCK_ORDER = @"SELECT OrderNumber, DriverName, EquipmentNumber, DriverLicenseNumber FROM DockAppointment a WITH (NOLOCK) INNER JOIN DockAppointmentDetail d WITH (NOLOCK) ON a.WarehouseName = d.WarehouseName AND a.FacilityName = d.FacilityName AND a.DockName = d.DockName AND a.AppointmentNumber = d.AppointmentNumber WHERE d.OrderNumber = @OrderNumber";

        /// <summary>
        /// Matches the three driver values against the appointment header and returns only a count.
        /// </summary>
        public const string GET_DOCK_APPOINTMENT = @"SELECT COUNT(0) FROM DockAppointment a WITH (NOLOCK) INNER JOIN DockAppointmentDetail d WITH (NOLOCK) ON a.WarehouseName = d.WarehouseName AND a.FacilityName = d.FacilityName AND a.DockName = d.DockName AND a.AppointmentNumber = d.AppointmentNumber WHERE d.OrderNumber = @OrderNumber AND a.DriverName = @DriverName AND a.EquipmentNumber = @TrailerNumber AND a.DriverLicenseNumber = @LicenseNumber";
    }
}

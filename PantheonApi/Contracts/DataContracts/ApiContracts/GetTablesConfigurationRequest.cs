namespace PantheonApi.Contracts.DataContracts.ApiContracts
{
    /// <summary>
    /// Asks for the table configuration of a till, or of one of its schedules.
    /// </summary>
    public class GetTablesConfigurationRequest
    {
        public int DeviceId { get; set; }
        public int ScheduleId { get; set; }
    }
}

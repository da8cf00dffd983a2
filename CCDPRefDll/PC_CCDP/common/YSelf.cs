using CCDPRefDll.PC_CCDP.json;

namespace CCDPRefDll.PC_CCDP.common
{
    /// <summary>
    /// The logged-in technician.
    /// </summary>
    public class YSelf
    {
        public int Id { get; set; }

        public string NickName { get; set; }

        public string Icon { get; set; }

        public int Role { get; set; }

        public JsonArray RoleIds { get; set; }
    }
}

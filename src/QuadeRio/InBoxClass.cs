namespace QuadeRio
{
    /// <summary>
    /// One message row of the viewer's list, as ReadMessages reads it.
    /// </summary>
    public class InBoxClass
    {
        public string Att { get; set; }
        public string Serial { get; set; }
        public string DateTime { get; set; }
        public string From { get; set; }
        public string To { get; set; }
        public string Subject { get; set; }
    }

    /// <summary>
    /// One calendar row of the viewer's list.
    /// </summary>
    public class CalendarClass
    {
        public string Serial { get; set; }
        public string StartingDate { get; set; }
        public string Subject { get; set; }
    }

    /// <summary>
    /// One contact row of the viewer's list.
    /// </summary>
    public class ContactsClass
    {
        public string SNo { get; set; }
        public string FullName { get; set; }
        public string Email { get; set; }
        public string Company { get; set; }
        public string JobTitle { get; set; }
        public string WebPageAddress { get; set; }
        public string BusinessAddress { get; set; }
        public string BusinessPhoneNo { get; set; }
        public string HomePhoneNo { get; set; }
        public string BusinessFaxNo { get; set; }
        public string MobilePhoneNo { get; set; }
        public string HomeAddress { get; set; }
    }
}

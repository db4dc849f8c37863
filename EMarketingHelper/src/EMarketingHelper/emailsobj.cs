/*
 * Defines a list entry that pairs a number with an email address. The constructor adds the new
 * object to the given ObjectListView itself, so building one also shows it; IsActive starts false.
 */
namespace EMarketingHelper
{
    public class emailsobj
    {
            private int no;
            private string email_;

            public bool IsActive = false;

            public emailsobj(int No, string Email, BrightIdeasSoftware.ObjectListView lst)
            {
                no = No;
                email_ = Email;
                lst.AddObject(this);
            }
            public int No
            {
                get { return no; }
                set { no = value; }
            }

            public string Email
            {
                get { return email_; }
                set { email_ = value; }
            }
    }
}

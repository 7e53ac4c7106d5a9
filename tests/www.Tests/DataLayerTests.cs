using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace www.Tests
{
    // Jobs run by several users at once, through the pages; what they stored is read back as the pages read it.
    public class DataLayerTests
    {
        [Fact]
        public void New_visitors_signing_in_at_the_same_time_each_get_their_own_member_record()
        {
            var users = Enumerable.Range(0, 6).Select(i => Site.Unique("together")).ToArray();
            Task.WaitAll(users.Select(u => Task.Run(() => Site.VisitorSignedIn(u))).ToArray());
            var logins = new global::Controllerss.LoginController().GetAllClientUser().ToList();
            foreach (var user in users)
                Assert.Equal(user, logins.Single(l => l.UserName == user).MemberName);
        }
    }
}

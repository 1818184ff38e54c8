/*
 * Starts the snap-in in a fresh session and checks that the root node lists exactly these six
 * top-level nodes, in this order.
 */
using System.Linq;
using Xunit;

namespace ValvoRa.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartShowsTheTree()
        {
            using (Session s = new Session().Start())
            {
                Assert.Equal(new[] { "Applications", "Volumes", "Collections", "Schedules", "Smart Copies", "Support" },
                    s.Children());
            }
        }
    }
}

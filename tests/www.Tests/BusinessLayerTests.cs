using System;
using System.Collections.Generic;
using System.Linq;
using Core.Contract.DataContract;
using Xunit;

namespace www.Tests
{
    // A rule of the business layer that no page test reaches, against the MariaDB that tools/db.sh started.
    public class BusinessLayerTests
    {
        [Fact]
        public void Story_is_added_and_listed_with_its_poster()
        {
            var stories = new www.Controllerss.StoryController();
            string name = Site.Unique("Truyện");
            long id = stories.Add(new List<RelaxStoryDataContract>
            {
                new RelaxStoryDataContract { Name = name, Tag = "t", Detail = "<p>x</p>", Languagecode = 1, CategoryId = 11, Date = DateTime.Now, Active = 1, Userid = 1 }
            });
            var story = stories.GetStoryDataContracts().Single(s => s.Id == id);
            Assert.Equal(name, story.Name);
            Assert.Equal(11, story.CategoryId);
            Assert.Equal("Administrator", story.UserName);
        }
    }
}

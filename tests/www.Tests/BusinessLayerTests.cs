using System;
using System.Collections.Generic;
using System.Linq;
using Controllerss;
using Core.Contract.DataContract;
using www.Core.Contract.DataContract;
using Xunit;

namespace www.Tests
{
    // The business controllers as the site calls them, against the MariaDB that tools/db.sh started.
    public class BusinessLayerTests
    {
        [Fact]
        public void Category_round_trip_with_two_languages()
        {
            var categories = new CategoryController();
            string vi = Site.Unique("Thể loại"), en = Site.Unique("Genre");
            long id = categories.Add(new List<RelaxCategoryDataContract>
            {
                new RelaxCategoryDataContract { Name = vi, Tag = "the-loai", Keyword = "k", Decription = "d", Type = 3, Languagecode = 1, Ord = 4, Active = 1 },
                new RelaxCategoryDataContract { Name = en, Tag = "genre", Keyword = "k", Decription = "d", Type = 3, Languagecode = 2, Ord = 4, Active = 1 }
            });
            var rows = categories.GetCategoryDataContracts().Where(c => c.Id == id).ToList();
            Assert.Equal(new[] { vi, en }, rows.OrderBy(r => r.Languagecode).Select(r => r.Name));
            Assert.All(rows, r => Assert.Equal(3, r.Type));

            categories.Update(new List<RelaxCategoryDataContract>
            {
                new RelaxCategoryDataContract { Id = id, Name = en + "!", Tag = "genre", Type = 3, Languagecode = 2, Ord = 5, Active = 0 }
            });
            rows = categories.GetCategoryDataContracts().Where(c => c.Id == id).ToList();
            Assert.Equal(en + "!", rows.Single(r => r.Languagecode == 2).Name);
            Assert.All(rows, r => Assert.Equal(0, r.Active));

            categories.Delete(new List<long> { id }, 2);
            Assert.Equal(new long[] { 1 }, categories.GetCategoryDataContracts().Where(c => c.Id == id).Select(c => c.Languagecode).ToArray());
            categories.Delete(new List<long> { id }, 0);
            Assert.False(categories.GetCategoryDataContracts().Any(c => c.Id == id));
        }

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

        [Fact]
        public void Photo_is_added_and_listed()
        {
            var photos = new www.Controllerss.PhotoController();
            string name = Site.Unique("Ảnh");
            long id = photos.Add(new List<RelaxPhotoDataContract>
            {
                new RelaxPhotoDataContract { Name = name, Image = "a.jpg", Languagecode = 1, CategoryId = 6, Date = DateTime.Now, Active = 1, Userid = 1 },
                new RelaxPhotoDataContract { Name = name + "-en", Image = "a.jpg", Languagecode = 2, CategoryId = 6, Date = DateTime.Now, Active = 1, Userid = 1 }
            });
            var rows = photos.GePhotoDataContracts().Where(p => p.Id == id).ToList();
            Assert.Equal(new[] { name, name + "-en" }, rows.OrderBy(r => r.Languagecode).Select(r => r.Name));
        }

        [Fact]
        public void Video_is_added_and_listed()
        {
            var videos = new www.Controllerss.VideoController();
            string name = Site.Unique("Video");
            long id = videos.Add(new List<RelaxVideoDataContract>
            {
                new RelaxVideoDataContract { Name = name, Code = "abc123", Languagecode = 1, CategoryId = 8, Date = DateTime.Now, Active = 1, Userid = 1 }
            });
            var video = videos.GeVideoDataContracts().Single(v => v.Id == id);
            Assert.Equal(name, video.Name);
            Assert.Equal("abc123", video.Code);
        }

        [Fact]
        public void Login_is_added_and_read_back()
        {
            var logins = new LoginController();
            string user = Site.Unique("user");
            long id = logins.AddLogin(new RelaxLoginsDataContract { UserName = user, Password = "p", Active = 1, Role = 2 });
            var login = logins.GetAllUser().Single(l => l.Id == id);
            Assert.Equal(user, login.UserName);
            Assert.Equal(2, login.Role);
        }
    }
}

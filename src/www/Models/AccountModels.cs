namespace www.Models
{
    /// <summary>Session["LanguageCode"] values: 1 vi-VN, 2 en-US, 3 zh-CN.</summary>
    public enum LanguageCode
    {
        Vietnam = 1,
        English = 2,
        China = 3
    }

    /// <summary>MENU_REF.type of the public site's top menu (type 2 is the admin menu).</summary>
    public enum typeMenu
    {
        TopMenu = 1
    }

    /// <summary>The active flag of logins, members, menus and posts.</summary>
    public enum Active
    {
        Actived = 1
    }

    /// <summary>RelaxLogin.role of a visitor who signed in through a provider (1 and 2 are staff roles).</summary>
    public enum RoleUser
    {
        User = 3
    }

    /// <summary>Session["check"]: the posting page a visitor was on when sent to sign in.</summary>
    public enum checkStory
    {
        Post = 1,
        PostVideo = 2,
        PostStory = 3,
        PostThinking = 4,
        PostNews = 5,
        PostRageComic = 6,
        PostMeme = 7
    }

    public class ExternalLogin
    {
        public string Provider { get; set; }
        public string ProviderDisplayName { get; set; }
        public string ProviderUserId { get; set; }
    }
}

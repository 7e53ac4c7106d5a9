/*
 * Supplies HomeController with small named helpers for its queries. Fetchers pull story, photo,
 * video, contact, meme and client-user records from the sibling controllers. Predicates keep
 * records by Active flag, session language and category number, and selectors return a record's Id
 * as Int64. The story, photo, video and user fetchers call ToList on every call, while the contact
 * and meme fetchers return the IQueryable as received. Instance predicates read the per-request
 * Session and so depend on request state; static predicates test record fields only.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Linq.Expressions;
using Core.Contract.DataContract;
using www.Core.Contract.DataContract;

namespace www.Controllers
{
    public partial class HomeController : Controller
    {
        /// <summary>
        /// Keeps a story when Active is 1, its Languagecode equals the session language and its
        /// category is 13 or 14. Convert.ToInt32 turns a missing LanguageCode entry (null) into 0,
        /// so with no language in the session only stories with Languagecode 0 pass. A session
        /// value that is not numeric throws FormatException for every active story that reaches the
        /// language test.
        /// </summary>
        private bool IsActiveStoryInCategories13And14(RelaxStoryDataContract p)
        { return p.Active == 1 && p.Languagecode == Convert.ToInt32(Session["LanguageCode"]) && (p.CategoryId == 13 || p.CategoryId == 14); }
        /// <summary>
        /// Returns the story's Id as Int64, in the shape of a key-selector delegate.
        /// </summary>
        private static Int64 SelectStoryId1(RelaxStoryDataContract o) { return o.Id; }
        /// <summary>
        /// Runs ToList on each call, so every caller gets its own new list of all photos from the
        /// photo controller.
        /// </summary>
        private List<RelaxPhotoDataContract> GetPhotoList1()
        { return _photoController.GetPhotoDataContracts().ToList(); }
        /// <summary>
        /// Active must be 1 and the category 6 or 7 before the session language is read; because
        /// &amp;&amp; stops at the first false term, a photo from another category never reaches
        /// the Convert.ToInt32 call. Example: a photo with Active 1, CategoryId 7 and Languagecode
        /// 2 passes only when the session holds 2 or the string "2".
        /// </summary>
        private bool IsActivePhotoInCategories6And7_1(RelaxPhotoDataContract p)
        { return p.Active == 1 && (p.CategoryId == 6 || p.CategoryId == 7) && p.Languagecode == Convert.ToInt32(Session["LanguageCode"]); }
        private static Int64 SelectPhotoId1(RelaxPhotoDataContract o) { return o.Id; }
        private List<RelaxStoryDataContract> GetStoryList1()
        { return _storyController.GetStoryDataContracts().ToList(); }
        private List<RelaxPhotoDataContract> GetPhotoList2()
        { return _photoController.GetPhotoDataContracts().ToList(); }
        /// <summary>
        /// Same test and term order as IsActivePhotoInCategories6And7_1; editing one leaves the
        /// other unchanged, so callers using different copies would then filter differently.
        /// </summary>
        private bool IsActivePhotoInCategories6And7_2(RelaxPhotoDataContract p)
        { return p.Active == 1 && (p.CategoryId == 6 || p.CategoryId == 7) && p.Languagecode == Convert.ToInt32(Session["LanguageCode"]); }
        private static Int64 SelectPhotoId2(RelaxPhotoDataContract o) { return o.Id; }
        private List<RelaxStoryDataContract> GetStoryList2()
        { return _storyController.GetStoryDataContracts().ToList(); }
        private List<RelaxStoryDataContract> GetStoryList3()
        { return _storyController.GetStoryDataContracts().ToList(); }
        private static Int64 SelectStoryId2(RelaxStoryDataContract o) { return o.Id; }
        private List<RelaxPhotoDataContract> GetPhotoList3()
        { return _photoController.GetPhotoDataContracts().ToList(); }
        /// <summary>
        /// Filters only on Active and session language, with no category term; narrowing by
        /// category is left to predicates such as IsPhotoInCategory7_1.
        /// </summary>
        private bool IsActiveLanguagePhoto1(RelaxPhotoDataContract p)
        { return p.Active == 1 && p.Languagecode == Convert.ToInt32(Session["LanguageCode"]); }
        private static Int64 SelectPhotoId3(RelaxPhotoDataContract o) { return o.Id; }
        /// <summary>
        /// Static because it reads no session state; it accepts CategoryId 7 whatever the Active
        /// flag or language.
        /// </summary>
        private static bool IsPhotoInCategory7_1(RelaxPhotoDataContract p)
        { return p.CategoryId == 7; }
        private List<RelaxPhotoDataContract> GetPhotoList4()
        { return _photoController.GetPhotoDataContracts().ToList(); }
        /// <summary>
        /// Same test as IsActiveLanguagePhoto1.
        /// </summary>
        private bool IsActiveLanguagePhoto2(RelaxPhotoDataContract p)
        { return p.Active == 1 && p.Languagecode == Convert.ToInt32(Session["LanguageCode"]); }
        private static Int64 SelectPhotoId4(RelaxPhotoDataContract o) { return o.Id; }
        private static bool IsPhotoInCategory7_2(RelaxPhotoDataContract p)
        { return p.CategoryId == 7; }
        private List<RelaxPhotoDataContract> GetPhotoList5()
        { return _photoController.GetPhotoDataContracts().ToList(); }
        private bool IsActiveLanguagePhoto3(RelaxPhotoDataContract p)
        { return p.Active == 1 && p.Languagecode == Convert.ToInt32(Session["LanguageCode"]); }
        private static Int64 SelectPhotoId5(RelaxPhotoDataContract o) { return o.Id; }
        /// <summary>
        /// Accepts only CategoryId 6, with no Active or language check.
        /// </summary>
        private static bool IsPhotoInCategory6(RelaxPhotoDataContract p)
        { return p.CategoryId == 6; }
        private List<RelaxPhotoDataContract> GetPhotoList6()
        { return _photoController.GetPhotoDataContracts().ToList(); }
        private bool IsActiveLanguagePhoto4(RelaxPhotoDataContract p)
        { return p.Active == 1 && p.Languagecode == Convert.ToInt32(Session["LanguageCode"]); }
        /// <summary>
        /// Same test as IsActiveLanguagePhoto4.
        /// </summary>
        private bool IsActiveLanguagePhoto5(RelaxPhotoDataContract p)
        { return p.Active == 1 && p.Languagecode == Convert.ToInt32(Session["LanguageCode"]); }
        private static Int64 SelectPhotoId6(RelaxPhotoDataContract o) { return o.Id; }
        private static Int64 SelectPhotoId7(RelaxPhotoDataContract o) { return o.Id; }
        /// <summary>
        /// Unlike most story predicates here, this one has no Active term, so inactive stories in
        /// categories 14 and 15 pass as long as the language matches. The language term comes
        /// first, so Session is read for every story tested.
        /// </summary>
        private bool IsLanguageStoryInCategories14And15_1(RelaxStoryDataContract p)
        { return p.Languagecode == Convert.ToInt32(Session["LanguageCode"]) && (p.CategoryId == 14 || p.CategoryId == 15); }
        private static Int64 SelectStoryId3(RelaxStoryDataContract d) { return d.Id; }
        /// <summary>
        /// Adds an Image != null term ahead of the category check. Example: Active 1, matching
        /// language, Image null and CategoryId 6 is rejected at the third term.
        /// </summary>
        private bool IsActivePhotoWithImage1(RelaxPhotoDataContract p)
        { return p.Active == 1 && p.Languagecode == Convert.ToInt32(Session["LanguageCode"]) && p.Image != null && (p.CategoryId == 6 || p.CategoryId == 7); }
        private static Int64 SelectPhotoId8(RelaxPhotoDataContract o) { return o.Id; }
        /// <summary>
        /// Copies all video records from the video controller into a new List on each call.
        /// </summary>
        private List<RelaxVideoDataContract> GetVideoList1()
        { return _videoController.GetVideoDataContracts().ToList(); }
        /// <summary>
        /// Same test as IsLanguageStoryInCategories14And15_1, inactive stories included.
        /// </summary>
        private bool IsLanguageStoryInCategories14And15_2(RelaxStoryDataContract p)
        { return p.Languagecode == Convert.ToInt32(Session["LanguageCode"]) && (p.CategoryId == 14 || p.CategoryId == 15); }
        private static Int64 SelectStoryId4(RelaxStoryDataContract d) { return d.Id; }
        private bool IsActivePhotoWithImage2(RelaxPhotoDataContract p)
        { return p.Active == 1 && p.Languagecode == Convert.ToInt32(Session["LanguageCode"]) && p.Image != null && (p.CategoryId == 6 || p.CategoryId == 7); }
        private static Int64 SelectPhotoId9(RelaxPhotoDataContract o) { return o.Id; }
        private List<RelaxVideoDataContract> GetVideoList2()
        { return _videoController.GetVideoDataContracts().ToList(); }
        /// <summary>
        /// Video counterpart of IsActiveLanguagePhoto1: Active 1 and session language, no category
        /// term.
        /// </summary>
        private bool IsActiveLanguageVideo(RelaxVideoDataContract p)
        { return p.Active == 1 && p.Languagecode == Convert.ToInt32(Session["LanguageCode"]); }
        private bool IsLanguageStoryInCategories14And15_3(RelaxStoryDataContract p)
        { return p.Languagecode == Convert.ToInt32(Session["LanguageCode"]) && (p.CategoryId == 14 || p.CategoryId == 15); }
        private static Int64 SelectStoryId5(RelaxStoryDataContract d) { return d.Id; }
        private List<RelaxStoryDataContract> GetStoryList4()
        { return _storyController.GetStoryDataContracts().ToList(); }
        /// <summary>
        /// Active and language only; category narrowing comes from the static category predicates
        /// that follow.
        /// </summary>
        private bool IsActiveLanguageStory1(RelaxStoryDataContract p)
        { return p.Active == 1 && p.Languagecode == Convert.ToInt32(Session["LanguageCode"]); }
        private static Int64 SelectStoryId6(RelaxStoryDataContract o) { return o.Id; }
        private static bool IsStoryInCategory13(RelaxStoryDataContract p)
        { return p.CategoryId == 13; }
        private static Int64 SelectStoryId7(RelaxStoryDataContract o) { return o.Id; }
        private static bool IsStoryInCategory11(RelaxStoryDataContract p)
        { return p.CategoryId == 11; }
        private static Int64 SelectStoryId8(RelaxStoryDataContract o) { return o.Id; }
        private static bool IsStoryInCategory12(RelaxStoryDataContract p)
        { return p.CategoryId == 12; }
        private static Int64 SelectStoryId9(RelaxStoryDataContract o) { return o.Id; }
        /// <summary>
        /// On its own it passes inactive and other-language stories. Applied together with
        /// IsActiveLanguageStory1, it accepts the same stories as
        /// IsLanguageStoryInCategories14And15 minus the inactive ones.
        /// </summary>
        private static bool IsStoryInCategories14And15(RelaxStoryDataContract p)
        { return p.CategoryId == 14 || p.CategoryId == 15; }
        private static Int64 SelectStoryId10(RelaxStoryDataContract o) { return o.Id; }
        private List<RelaxStoryDataContract> GetStoryList5()
        { return _storyController.GetStoryDataContracts().ToList(); }
        private bool IsActiveLanguageStory2(RelaxStoryDataContract p)
        { return p.Active == 1 && p.Languagecode == Convert.ToInt32(Session["LanguageCode"]); }
        private static Int64 SelectStoryId11(RelaxStoryDataContract o) { return o.Id; }
        private static bool IsStoryInCategory14(RelaxStoryDataContract p)
        { return p.CategoryId == 14; }
        private static Int64 SelectStoryId12(RelaxStoryDataContract o) { return o.Id; }
        private List<RelaxStoryDataContract> GetStoryList6()
        { return _storyController.GetStoryDataContracts().ToList(); }
        /// <summary>
        /// Keeps active, current-language stories in category 16 only.
        /// </summary>
        private bool IsActiveStoryInCategory16(RelaxStoryDataContract p)
        { return p.Active == 1 && p.Languagecode == Convert.ToInt32(Session["LanguageCode"]) && p.CategoryId == 16; }
        private static Int64 SelectStoryId13(RelaxStoryDataContract o) { return o.Id; }
        private List<RelaxStoryDataContract> GetStoryList7()
        { return _storyController.GetStoryDataContracts().ToList(); }
        /// <summary>
        /// The category terms are written 18 then 17; their order inside the parentheses does not
        /// change the result, only which comparison runs first.
        /// </summary>
        private bool IsActiveStoryInCategories17And18(RelaxStoryDataContract p)
        { return p.Active == 1 && p.Languagecode == Convert.ToInt32(Session["LanguageCode"]) && (p.CategoryId == 18 || p.CategoryId == 17); }
        private static Int64 SelectStoryId14(RelaxStoryDataContract o) { return o.Id; }
        private List<RelaxStoryDataContract> GetStoryList8()
        { return _storyController.GetStoryDataContracts().ToList(); }
        /// <summary>
        /// Active, current-language stories in category 13; IsActiveStoryInCategory13_2 applies the
        /// same test.
        /// </summary>
        private bool IsActiveStoryInCategory13_1(RelaxStoryDataContract p)
        { return p.Active == 1 && p.Languagecode == Convert.ToInt32(Session["LanguageCode"]) && p.CategoryId == 13; }
        private static Int64 SelectStoryId15(RelaxStoryDataContract o) { return o.Id; }
        private List<RelaxStoryDataContract> GetStoryList9()
        { return _storyController.GetStoryDataContracts().ToList(); }
        /// <summary>
        /// Same test as IsActiveStoryInCategory12_2.
        /// </summary>
        private bool IsActiveStoryInCategory12_1(RelaxStoryDataContract p)
        { return p.Active == 1 && p.Languagecode == Convert.ToInt32(Session["LanguageCode"]) && p.CategoryId == 12; }
        private static Int64 SelectStoryId16(RelaxStoryDataContract o) { return o.Id; }
        private List<RelaxStoryDataContract> GetStoryList10()
        { return _storyController.GetStoryDataContracts().ToList(); }
        /// <summary>
        /// Three identical Id selectors in a row; each returns the story Id as Int64 and none reads
        /// state.
        /// </summary>
        private static Int64 SelectStoryId17(RelaxStoryDataContract o) { return o.Id; }
        private static Int64 SelectStoryId18(RelaxStoryDataContract o) { return o.Id; }
        private static Int64 SelectStoryId19(RelaxStoryDataContract o) { return o.Id; }
        private List<RelaxStoryDataContract> GetStoryList11()
        { return _storyController.GetStoryDataContracts().ToList(); }
        private bool IsActiveLanguageStory3(RelaxStoryDataContract p)
        { return p.Active == 1 && p.Languagecode == Convert.ToInt32(Session["LanguageCode"]); }
        private static Int64 SelectStoryId20(RelaxStoryDataContract o) { return o.Id; }
        /// <summary>
        /// Each of the static category tests from here to category 19 checks one CategoryId only,
        /// with no Active or language term.
        /// </summary>
        private static bool IsStoryInCategory16(RelaxStoryDataContract p)
        { return p.CategoryId == 16; }
        private static Int64 SelectStoryId21(RelaxStoryDataContract o) { return o.Id; }
        private static bool IsStoryInCategory17(RelaxStoryDataContract p)
        { return p.CategoryId == 17; }
        private static Int64 SelectStoryId22(RelaxStoryDataContract o) { return o.Id; }
        private static bool IsStoryInCategory18(RelaxStoryDataContract p)
        { return p.CategoryId == 18; }
        private static Int64 SelectStoryId23(RelaxStoryDataContract o) { return o.Id; }
        private static bool IsStoryInCategory19(RelaxStoryDataContract p)
        { return p.CategoryId == 19; }
        private static Int64 SelectStoryId24(RelaxStoryDataContract o) { return o.Id; }
        private List<RelaxStoryDataContract> GetStoryList12()
        { return _storyController.GetStoryDataContracts().ToList(); }
        /// <summary>
        /// Keeps active, current-language stories in category 11.
        /// </summary>
        private bool IsActiveStoryInCategory11(RelaxStoryDataContract p)
        { return p.Active == 1 && p.Languagecode == Convert.ToInt32(Session["LanguageCode"]) && p.CategoryId == 11; }
        private static Int64 SelectStoryId25(RelaxStoryDataContract o) { return o.Id; }
        private List<RelaxStoryDataContract> GetStoryList13()
        { return _storyController.GetStoryDataContracts().ToList(); }
        private bool IsActiveStoryInCategory12_2(RelaxStoryDataContract p)
        { return p.Active == 1 && p.Languagecode == Convert.ToInt32(Session["LanguageCode"]) && p.CategoryId == 12; }
        private static Int64 SelectStoryId26(RelaxStoryDataContract o) { return o.Id; }
        private List<RelaxStoryDataContract> GetStoryList14()
        { return _storyController.GetStoryDataContracts().ToList(); }
        private bool IsActiveStoryInCategory13_2(RelaxStoryDataContract p)
        { return p.Active == 1 && p.Languagecode == Convert.ToInt32(Session["LanguageCode"]) && p.CategoryId == 13; }
        private static Int64 SelectStoryId27(RelaxStoryDataContract o) { return o.Id; }
        private List<RelaxStoryDataContract> GetStoryList15()
        { return _storyController.GetStoryDataContracts().ToList(); }
        /// <summary>
        /// Keeps active, current-language stories in category 17; IsStoryInCategory17 tests the
        /// category alone.
        /// </summary>
        private bool IsActiveStoryInCategory17(RelaxStoryDataContract p)
        { return p.Active == 1 && p.Languagecode == Convert.ToInt32(Session["LanguageCode"]) && p.CategoryId == 17; }
        private static Int64 SelectStoryId28(RelaxStoryDataContract o) { return o.Id; }
        private List<RelaxStoryDataContract> GetStoryList16()
        { return _storyController.GetStoryDataContracts().ToList(); }
        private static Int64 SelectStoryId29(RelaxStoryDataContract o) { return o.Id; }
        /// <summary>
        /// Returns the contact controller's IQueryable without ToList, so nothing is enumerated
        /// here. Filtering and enumeration happen wherever the caller iterates, and each
        /// enumeration works from the query rather than a stored list.
        /// </summary>
        private IQueryable<RelaxContactDataContract> GetContacts()
        { return _contactController.GetContactDataContracts(); }
        /// <summary>
        /// Accepts the same photos as IsActivePhotoInCategories6And7_1, but with the language term
        /// before the category term, so here the session is read for every active photo. A
        /// non-numeric LanguageCode therefore throws on any active photo, not only on those in
        /// categories 6 and 7.
        /// </summary>
        private bool IsActivePhotoInCategories6And7_3(RelaxPhotoDataContract p)
        { return p.Active == 1 && p.Languagecode == Convert.ToInt32(Session["LanguageCode"]) && (p.CategoryId == 6 || p.CategoryId == 7); }
        private static Int64 SelectPhotoId10(RelaxPhotoDataContract o) { return o.Id; }
        /// <summary>
        /// Returns the meme query unmaterialised, like GetContacts; GetRageComicMemes2 does the
        /// same.
        /// </summary>
        private IQueryable<RelaxRagcomicMemeDataContract> GetRageComicMemes1()
        { return _rageComicMemeController.GetRagcomicMemeDataContracts(); }
        private IQueryable<RelaxRagcomicMemeDataContract> GetRageComicMemes2()
        { return _rageComicMemeController.GetRagcomicMemeDataContracts(); }
        /// <summary>
        /// Copies all client users from the login controller into a new List on each call.
        /// </summary>
        private List<RelaxLoginsDataContract> GetClientUsers1()
        { return _loginController.GetAllClientUser().ToList(); }
        /// <summary>
        /// Matches the login whose Id equals the session's UserId. When UserId is absent,
        /// Convert.ToInt32(null) gives 0, so only a login with Id 0 would match, and if there is
        /// none the filter yields nothing.
        /// </summary>
        private bool IsCurrentUser1(RelaxLoginsDataContract p)
        { return p.Id == Convert.ToInt32(Session["UserId"]); }
        private List<RelaxLoginsDataContract> GetClientUsers2()
        { return _loginController.GetAllClientUser().ToList(); }
        /// <summary>
        /// Same comparison as IsCurrentUser1, reading Session["UserId"] once per login tested.
        /// </summary>
        private bool IsCurrentUser2(RelaxLoginsDataContract p)
        { return p.Id == Convert.ToInt32(Session["UserId"]); }
    }
}

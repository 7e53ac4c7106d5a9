-- MariaDB schema of the RELAX database (the LINQ to SQL classes in src/www/Models), with the seed rows
-- the code's fixed ids need. Loaded by tools/db.sh into a new database.

CREATE TABLE `advertise_ref` (
  `id` BIGINT NOT NULL AUTO_INCREMENT,
  `ord` DECIMAL(18,0) NULL,
  `type` DECIMAL(18,0) NULL,
  PRIMARY KEY (`id`)
) ENGINE=InnoDB;

CREATE TABLE `advertise_value` (
  `advertiseid` BIGINT NOT NULL,
  `languagecode` BIGINT NOT NULL,
  `name` VARCHAR(250) NULL,
  `image` VARCHAR(250) NULL,
  `link` VARCHAR(250) NULL,
  `target` VARCHAR(250) NULL,
  `decription` LONGTEXT NULL,
  `price` DOUBLE NULL,
  `fromdate` DATETIME NULL,
  `todate` DATETIME NULL,
  `active` DECIMAL(18,0) NULL,
  PRIMARY KEY (`advertiseid`, `languagecode`)
) ENGINE=InnoDB;

CREATE TABLE `category_ref` (
  `id` BIGINT NOT NULL AUTO_INCREMENT,
  `typeid` DECIMAL(18,0) NULL,
  `ord` DECIMAL(18,0) NULL,
  `active` DECIMAL(18,0) NULL,
  PRIMARY KEY (`id`)
) ENGINE=InnoDB;

CREATE TABLE `category_value` (
  `categoryid` BIGINT NOT NULL,
  `languagecode` BIGINT NOT NULL,
  `name` VARCHAR(250) NULL,
  `tag` VARCHAR(250) NULL,
  `keyword` VARCHAR(250) NULL,
  `decription` LONGTEXT NULL,
  PRIMARY KEY (`categoryid`, `languagecode`)
) ENGINE=InnoDB;

CREATE TABLE `contact` (
  `id` BIGINT NOT NULL AUTO_INCREMENT,
  `name` VARCHAR(250) NULL,
  `company` VARCHAR(250) NULL,
  `address` VARCHAR(250) NULL,
  `tel` VARCHAR(250) NULL,
  `mail` VARCHAR(250) NULL,
  `title` VARCHAR(250) NULL,
  `detail` LONGTEXT NULL,
  `decription` LONGTEXT NULL,
  `date` DATETIME NULL,
  `isanswer` DECIMAL(18,0) NULL,
  `type` DECIMAL(18,0) NULL,
  `active` DECIMAL(18,0) NULL,
  PRIMARY KEY (`id`)
) ENGINE=InnoDB;

CREATE TABLE `language_ref` (
  `id` BIGINT NOT NULL AUTO_INCREMENT,
  `image` VARCHAR(250) NULL,
  `isdefault` DECIMAL(18,0) NULL,
  `active` DECIMAL(18,0) NULL,
  PRIMARY KEY (`id`)
) ENGINE=InnoDB;

CREATE TABLE `language_value` (
  `id` BIGINT NOT NULL AUTO_INCREMENT,
  `languagecode` DECIMAL(18,0) NULL,
  `name` VARCHAR(250) NULL,
  `short_name` VARCHAR(250) NULL,
  `type` DECIMAL(18,0) NULL,
  PRIMARY KEY (`id`)
) ENGINE=InnoDB;

CREATE TABLE `link_ref` (
  `id` BIGINT NOT NULL AUTO_INCREMENT,
  `link` VARCHAR(250) NULL,
  `target` VARCHAR(250) NULL,
  `ord` DECIMAL(18,0) NULL,
  `active` DECIMAL(18,0) NULL,
  PRIMARY KEY (`id`)
) ENGINE=InnoDB;

CREATE TABLE `link_value` (
  `linkid` BIGINT NOT NULL,
  `languagecode` BIGINT NOT NULL,
  `name` VARCHAR(250) NULL,
  `keyword` VARCHAR(250) NULL,
  `decription` LONGTEXT NULL,
  PRIMARY KEY (`linkid`, `languagecode`)
) ENGINE=InnoDB;

CREATE TABLE `meme_ragcomic` (
  `id` BIGINT NOT NULL AUTO_INCREMENT,
  `image` VARCHAR(250) NULL,
  `type` DECIMAL(18,0) NULL,
  `active` DECIMAL(18,0) NULL,
  PRIMARY KEY (`id`)
) ENGINE=InnoDB;

CREATE TABLE `menu_ref` (
  `id` BIGINT NOT NULL AUTO_INCREMENT,
  `parent` VARCHAR(250) NULL,
  `link` VARCHAR(250) NULL,
  `target` VARCHAR(250) NULL,
  `ord` DECIMAL(18,0) NULL,
  `active` DECIMAL(18,0) NULL,
  `type` DECIMAL(18,0) NULL,
  `categoryid` DECIMAL(18,0) NULL,
  PRIMARY KEY (`id`)
) ENGINE=InnoDB;

CREATE TABLE `menu_value` (
  `menuid` BIGINT NOT NULL,
  `languagecode` BIGINT NOT NULL,
  `name` VARCHAR(250) NULL,
  `tag` VARCHAR(250) NULL,
  `keyword` VARCHAR(250) NULL,
  `decription` LONGTEXT NULL,
  PRIMARY KEY (`menuid`, `languagecode`)
) ENGINE=InnoDB;

CREATE TABLE `news_ref` (
  `id` BIGINT NOT NULL AUTO_INCREMENT,
  `date` DATETIME NULL,
  `priority` DECIMAL(18,0) NULL,
  `image` VARCHAR(250) NULL,
  `categoryid` DECIMAL(18,0) NULL,
  `isdefault` DECIMAL(18,0) NULL,
  `active` DECIMAL(18,0) NULL,
  `userid` DECIMAL(18,0) NULL,
  `userbrower` DECIMAL(18,0) NULL,
  `view` DECIMAL(18,0) NULL,
  PRIMARY KEY (`id`)
) ENGINE=InnoDB;

CREATE TABLE `news_value` (
  `newid` BIGINT NOT NULL,
  `languagecode` BIGINT NOT NULL,
  `name` VARCHAR(250) NULL,
  `tag` VARCHAR(250) NULL,
  `keyword` VARCHAR(250) NULL,
  `decription` LONGTEXT NULL,
  `detail` LONGTEXT NULL,
  `report` DECIMAL(18,0) NULL,
  `like` DECIMAL(18,0) NULL,
  PRIMARY KEY (`newid`, `languagecode`)
) ENGINE=InnoDB;

CREATE TABLE `photo_ref` (
  `id` BIGINT NOT NULL AUTO_INCREMENT,
  `date` DATETIME NULL,
  `priority` DECIMAL(18,0) NULL,
  `categoryid` DECIMAL(18,0) NULL,
  `isdefault` DECIMAL(18,0) NULL,
  `active` DECIMAL(18,0) NULL,
  `userid` DECIMAL(18,0) NULL,
  `view` DECIMAL(18,0) NULL,
  `userbrower` DECIMAL(18,0) NULL,
  `type` DECIMAL(18,0) NULL,
  PRIMARY KEY (`id`)
) ENGINE=InnoDB;

CREATE TABLE `photo_value` (
  `photoid` BIGINT NOT NULL,
  `languagecode` BIGINT NOT NULL,
  `name` VARCHAR(250) NULL,
  `tag` VARCHAR(250) NULL,
  `image` VARCHAR(250) NULL,
  `detail` LONGTEXT NULL,
  `report` DECIMAL(18,0) NULL,
  `like` DECIMAL(18,0) NOT NULL DEFAULT 0,
  PRIMARY KEY (`photoid`, `languagecode`)
) ENGINE=InnoDB;

CREATE TABLE `relaxlogin` (
  `id` BIGINT NOT NULL AUTO_INCREMENT,
  `username` VARCHAR(250) NULL,
  `password` VARCHAR(250) NULL,
  `displayname` VARCHAR(250) NULL,
  `active` DECIMAL(18,0) NULL,
  `role` DECIMAL(18,0) NULL,
  `countbrower` DECIMAL(18,0) NULL,
  `countdelete` DECIMAL(18,0) NULL,
  `countpost` DECIMAL(18,0) NULL,
  `staffid` DECIMAL(18,0) NULL,
  `memberid` DECIMAL(18,0) NULL,
  PRIMARY KEY (`id`)
) ENGINE=InnoDB;

CREATE TABLE `relaxmanagermember` (
  `id` BIGINT NOT NULL AUTO_INCREMENT,
  `name` VARCHAR(250) NULL,
  `gender` DECIMAL(18,0) NULL,
  `birthday` DATETIME NULL,
  `identification` DECIMAL(18,0) NULL,
  `tel` VARCHAR(250) NULL,
  `degree` VARCHAR(250) NULL,
  `ministry` VARCHAR(250) NULL,
  `salaryratio` DOUBLE NULL,
  `salary` DOUBLE NULL,
  `allowance` DOUBLE NULL,
  `hometown` VARCHAR(250) NULL,
  `datebegin` DATETIME NULL,
  `dateend` DATETIME NULL,
  `image` VARCHAR(250) NULL,
  `email` VARCHAR(250) NULL,
  `active` DECIMAL(18,0) NULL,
  PRIMARY KEY (`id`)
) ENGINE=InnoDB;

CREATE TABLE `relaxmember` (
  `id` BIGINT NOT NULL AUTO_INCREMENT,
  `name` VARCHAR(250) NULL,
  `birthday` DATETIME NULL,
  `gender` DECIMAL(18,0) NULL,
  `hometown` VARCHAR(250) NULL,
  `degree` VARCHAR(250) NULL,
  `mail` VARCHAR(250) NULL,
  `tel` VARCHAR(250) NULL,
  `image` VARCHAR(250) NULL,
  `active` DECIMAL(18,0) NULL,
  PRIMARY KEY (`id`)
) ENGINE=InnoDB;

CREATE TABLE `relaxmenu_managermember` (
  `id` BIGINT NOT NULL AUTO_INCREMENT,
  `managermemberid` DECIMAL(18,0) NULL,
  `menuid` DECIMAL(18,0) NULL,
  `active` DECIMAL(18,0) NULL,
  PRIMARY KEY (`id`)
) ENGINE=InnoDB;

CREATE TABLE `type_ref` (
  `id` BIGINT NOT NULL AUTO_INCREMENT,
  `ord` DECIMAL(18,0) NULL,
  `active` DECIMAL(18,0) NULL,
  PRIMARY KEY (`id`)
) ENGINE=InnoDB;

CREATE TABLE `type_value` (
  `typeid` BIGINT NOT NULL,
  `languagecode` BIGINT NOT NULL,
  `name` VARCHAR(250) NULL,
  `tag` VARCHAR(250) NULL,
  `decription` LONGTEXT NULL,
  PRIMARY KEY (`typeid`, `languagecode`)
) ENGINE=InnoDB;

CREATE TABLE `video_ref` (
  `id` BIGINT NOT NULL AUTO_INCREMENT,
  `date` DATETIME NULL,
  `priority` DECIMAL(18,0) NULL,
  `categoryid` DECIMAL(18,0) NULL,
  `isdefault` DECIMAL(18,0) NULL,
  `active` DECIMAL(18,0) NULL,
  `userid` DECIMAL(18,0) NULL,
  `view` DECIMAL(18,0) NULL,
  `userbrower` DECIMAL(18,0) NULL,
  PRIMARY KEY (`id`)
) ENGINE=InnoDB;

CREATE TABLE `video_value` (
  `videoid` BIGINT NOT NULL,
  `languagecode` BIGINT NOT NULL,
  `name` VARCHAR(250) NULL,
  `tag` VARCHAR(250) NULL,
  `link` VARCHAR(250) NULL,
  `image` VARCHAR(250) NULL,
  `report` DECIMAL(18,0) NULL,
  `like` DECIMAL(18,0) NULL,
  PRIMARY KEY (`videoid`, `languagecode`)
) ENGINE=InnoDB;

-- languages: 1 vi-VN, 2 en-US, 3 zh-CN; LANGUAGE_VALUE.type is the language the name is written in
INSERT INTO `language_ref` (`id`, `image`, `isdefault`, `active`) VALUES (1, 'vi-VN', 1, 1), (2, 'en-US', 0, 1), (3, 'zh-CN', 0, 1);
INSERT INTO `language_value` (`languagecode`, `name`, `short_name`, `type`) VALUES
  (1, 'Tiếng Việt', 'vi-VN', 1), (2, 'Tiếng Anh', 'en-US', 1), (3, 'Tiếng Trung', 'zh-CN', 1),
  (1, 'Vietnamese', 'vi-VN', 2), (2, 'English', 'en-US', 2), (3, 'Chinese', 'zh-CN', 2),
  (1, '越南语', 'vi-VN', 3), (2, '英语', 'en-US', 3), (3, '中文', 'zh-CN', 3);

-- categories: 1-5 groups; photos 6 comic, 7 sexy; video 8; news 9 hot, 10 technology;
-- stories 11 love, 12 short, 13 comic, 14 Vova, 15 ghost; advice 16 love, 17 family, 18 workplace, 19 pregnancy
INSERT INTO `category_ref` (`id`, `typeid`, `ord`, `active`) VALUES
  (1, 0, 1, 1), (2, 0, 2, 1), (3, 0, 3, 1), (4, 0, 4, 1), (5, 0, 5, 1),
  (6, 1, 1, 1), (7, 1, 2, 1), (8, 2, 1, 1), (9, 3, 1, 1), (10, 3, 2, 1),
  (11, 4, 1, 1), (12, 4, 2, 1), (13, 4, 3, 1), (14, 4, 4, 1), (15, 4, 5, 1),
  (16, 5, 1, 1), (17, 5, 2, 1), (18, 5, 3, 1), (19, 5, 4, 1);
INSERT INTO `category_value` (`categoryid`, `languagecode`, `name`, `tag`) VALUES
  (1, 1, 'Ảnh', 'anh'), (1, 2, 'Photos', 'photos'), (1, 3, '图片', 'tupian'),
  (2, 1, 'Video', 'video'), (2, 2, 'Videos', 'videos'), (2, 3, '视频', 'shipin'),
  (3, 1, 'Tin tức', 'tin-tuc'), (3, 2, 'News', 'news'), (3, 3, '新闻', 'xinwen'),
  (4, 1, 'Truyện', 'truyen'), (4, 2, 'Stories', 'stories'), (4, 3, '故事', 'gushi'),
  (5, 1, 'Lời khuyên', 'loi-khuyen'), (5, 2, 'Advice', 'advice'), (5, 3, '建议', 'jianyi'),
  (6, 1, 'Ảnh hài', 'anh-hai'), (6, 2, 'Comic photos', 'comic-photos'), (6, 3, '搞笑图片', 'gaoxiao-tupian'),
  (7, 1, 'Ảnh sexy', 'anh-sexy'), (7, 2, 'Sexy photos', 'sexy-photos'), (7, 3, '性感图片', 'xinggan-tupian'),
  (8, 1, 'Video hài', 'video-hai'), (8, 2, 'Funny videos', 'funny-videos'), (8, 3, '搞笑视频', 'gaoxiao-shipin'),
  (9, 1, 'Tin nóng', 'tin-nong'), (9, 2, 'Hot news', 'hot-news'), (9, 3, '热点新闻', 'redian-xinwen'),
  (10, 1, 'Công nghệ', 'cong-nghe'), (10, 2, 'Technology', 'technology'), (10, 3, '科技', 'keji'),
  (11, 1, 'Truyện tình yêu', 'truyen-tinh-yeu'), (11, 2, 'Love stories', 'love-stories'), (11, 3, '爱情故事', 'aiqing-gushi'),
  (12, 1, 'Truyện ngắn', 'truyen-ngan'), (12, 2, 'Short stories', 'short-stories'), (12, 3, '短篇故事', 'duanpian-gushi'),
  (13, 1, 'Truyện cười', 'truyen-cuoi'), (13, 2, 'Comic stories', 'comic-stories'), (13, 3, '笑话', 'xiaohua'),
  (14, 1, 'Truyện Vova', 'truyen-vova'), (14, 2, 'Vova stories', 'vova-stories'), (14, 3, 'Vova故事', 'vova-gushi'),
  (15, 1, 'Truyện ma', 'truyen-ma'), (15, 2, 'Ghost stories', 'ghost-stories'), (15, 3, '鬼故事', 'gui-gushi'),
  (16, 1, 'Tình yêu', 'tinh-yeu'), (16, 2, 'Love', 'love'), (16, 3, '爱情', 'aiqing'),
  (17, 1, 'Gia đình', 'gia-dinh'), (17, 2, 'Family', 'family'), (17, 3, '家庭', 'jiating'),
  (18, 1, 'Công sở', 'cong-so'), (18, 2, 'Workplace', 'workplace'), (18, 3, '职场', 'zhichang'),
  (19, 1, 'Mang thai', 'mang-thai'), (19, 2, 'Pregnancy', 'pregnancy'), (19, 3, '怀孕', 'huaiyun');

-- the first administrator: user admin, password admin123 (Utility.Encrypt with the admin login key)
INSERT INTO `relaxmanagermember` (`id`, `name`, `gender`, `birthday`, `identification`, `tel`, `degree`, `ministry`, `salaryratio`,
  `salary`, `allowance`, `hometown`, `datebegin`, `dateend`, `image`, `email`, `active`)
  VALUES (1, 'Administrator', 1, '1990-01-01', 0, '', '', '', 0, 0, 0, '', '2020-01-01', '2030-01-01', '', 'admin@example.com', 1);
INSERT INTO `relaxlogin` (`id`, `username`, `password`, `displayname`, `active`, `role`, `countbrower`, `countdelete`, `countpost`, `Staffid`, `memberid`)
  VALUES (1, 'admin', 'eSjN4TFOncZ9HB5T1Swtqw==', 'Administrator', 1, 1, 0, 0, 0, 1, 0);

-- the admin menus (type 2, top-level: no parent), all granted to the first administrator
INSERT INTO `menu_ref` (`id`, `parent`, `link`, `target`, `ord`, `active`, `type`, `categoryid`) VALUES
  (1, NULL, 'Admin/Staff.aspx', '_self', 1, 1, 2, 0), (2, NULL, 'Admin/ManagerUser.aspx', '_self', 2, 1, 2, 0),
  (3, NULL, 'Admin/Category.aspx', '_self', 3, 1, 2, 0), (4, NULL, 'Admin/Menu.aspx', '_self', 4, 1, 2, 0),
  (5, NULL, 'Admin/Advertise.aspx', '_self', 5, 1, 2, 0), (6, NULL, 'Admin/Contact.aspx', '_self', 6, 1, 2, 0),
  (7, NULL, 'Admin/ExportLink.aspx', '_self', 7, 1, 2, 0), (8, NULL, 'Admin/PostPhoto.aspx', '_self', 8, 1, 2, 0),
  (9, NULL, 'Admin/PostPhotoAdmin.aspx', '_self', 9, 1, 2, 0), (10, NULL, 'Admin/BrowerPhoto.aspx', '_self', 10, 1, 2, 0),
  (11, NULL, 'Admin/BrowerPhotoAdmin.aspx', '_self', 11, 1, 2, 0), (12, NULL, 'Admin/RageComic1.aspx', '_self', 12, 1, 2, 0),
  (13, NULL, 'Admin/PostVideo.aspx', '_self', 13, 1, 2, 0), (14, NULL, 'Admin/PostVideoAdmin.aspx', '_self', 14, 1, 2, 0),
  (15, NULL, 'Admin/BrowerVideo.aspx', '_self', 15, 1, 2, 0), (16, NULL, 'Admin/BrowerVideoAdmin.aspx', '_self', 16, 1, 2, 0),
  (17, NULL, 'Admin/PostConfide.aspx', '_self', 17, 1, 2, 0), (18, NULL, 'Admin/PostConfideAdmin.aspx', '_self', 18, 1, 2, 0),
  (19, NULL, 'Admin/BrowerConfide.aspx', '_self', 19, 1, 2, 0), (20, NULL, 'Admin/BrowerConfideAdmin.aspx', '_self', 20, 1, 2, 0),
  (21, NULL, 'Admin/ChangePass.aspx', '_self', 21, 1, 2, 0);
INSERT INTO `menu_value` (`menuid`, `languagecode`, `name`) VALUES
  (1, 1, 'Nhân viên'), (2, 1, 'Phân quyền'), (3, 1, 'Danh mục'), (4, 1, 'Menu'), (5, 1, 'Quảng cáo'),
  (6, 1, 'Liên hệ'), (7, 1, 'Xuất liên kết'), (8, 1, 'Đăng ảnh'), (9, 1, 'Quản lý ảnh'), (10, 1, 'Duyệt ảnh'),
  (11, 1, 'Ảnh đã duyệt'), (12, 1, 'Rage comic'), (13, 1, 'Đăng video'), (14, 1, 'Quản lý video'),
  (15, 1, 'Duyệt video'), (16, 1, 'Video đã duyệt'), (17, 1, 'Đăng bài'), (18, 1, 'Quản lý bài'),
  (19, 1, 'Duyệt bài'), (20, 1, 'Bài đã duyệt'), (21, 1, 'Đổi mật khẩu');
INSERT INTO `relaxmenu_managermember` (`managermemberid`, `menuid`, `active`)
  SELECT 1, `id`, 1 FROM `menu_ref`;

-- a category menu for the video category 8, granted to login 1, so that the video
-- posting pages (PostVideo, BrowerVideo, ...) list that category for the first administrator
INSERT INTO `menu_ref` (`id`, `parent`, `link`, `target`, `ord`, `active`, `type`, `categoryid`) VALUES
  (108, NULL, 'Admin/PostVideo.aspx', '_self', 108, 1, 2, 8);
INSERT INTO `menu_value` (`menuid`, `languagecode`, `name`) VALUES (108, 1, 'Video hài');
INSERT INTO `relaxmenu_managermember` (`id`, `managermemberid`, `menuid`, `active`) VALUES (108, 1, 108, 1);

-- a top-level public menu (type 1, no parent); the Menu page adds public menus under it
INSERT INTO `menu_ref` (`id`, `parent`, `link`, `target`, `ord`, `active`, `type`, `categoryid`) VALUES (22, NULL, 'Home/Index', '_self', 1, 1, 1, 0);
INSERT INTO `menu_value` (`menuid`, `languagecode`, `name`, `tag`) VALUES (22, 1, 'Trang chủ', 'Trang-chủ');

-- the public menus (type 1) under "Trang chủ": one for each page a visitor opens by itself, in the three
-- languages; the layout links each to its page in the session's culture, in their order (ord)
INSERT INTO `menu_ref` (`id`, `parent`, `link`, `target`, `ord`, `active`, `type`, `categoryid`) VALUES
  (23, '22', 'Home/News', '_self', 2, 1, 1, 0), (24, '22', 'Home/HotNews', '_self', 3, 1, 1, 0),
  (25, '22', 'Home/TechnologyNews', '_self', 4, 1, 1, 0), (26, '22', 'Home/Photo', '_self', 5, 1, 1, 0),
  (27, '22', 'Home/PhotoComic', '_self', 6, 1, 1, 0), (28, '22', 'Home/PhotoSexy', '_self', 7, 1, 1, 0),
  (29, '22', 'Home/Video', '_self', 8, 1, 1, 0), (30, '22', 'Home/Story', '_self', 9, 1, 1, 0),
  (31, '22', 'Home/StoryLove', '_self', 10, 1, 1, 0), (32, '22', 'Home/StoryShort', '_self', 11, 1, 1, 0),
  (33, '22', 'Home/StoryComic', '_self', 12, 1, 1, 0), (34, '22', 'Home/StoryVova', '_self', 13, 1, 1, 0),
  (35, '22', 'Home/StoryGhost', '_self', 14, 1, 1, 0), (36, '22', 'Home/AngleSaid', '_self', 15, 1, 1, 0),
  (37, '22', 'Home/AngleSaidLove', '_self', 16, 1, 1, 0), (38, '22', 'Home/AngleSaidFamily', '_self', 17, 1, 1, 0),
  (39, '22', 'Home/AngleSaidWorkplace', '_self', 18, 1, 1, 0), (40, '22', 'Home/AngleSaidPregnancy', '_self', 19, 1, 1, 0),
  (41, '22', 'Home/Ragecomic', '_self', 20, 1, 1, 0), (42, '22', 'Home/Meme', '_self', 21, 1, 1, 0),
  (43, '22', 'Home/Search', '_self', 22, 1, 1, 0), (44, '22', 'Home/Post', '_self', 23, 1, 1, 0),
  (45, '22', 'Home/Contact', '_self', 24, 1, 1, 0), (46, '22', 'Home/AboutUs', '_self', 25, 1, 1, 0),
  (47, '22', 'Home/Introduce', '_self', 26, 1, 1, 0), (48, '22', 'Home/Policy', '_self', 27, 1, 1, 0),
  (49, '22', 'Home/FAQ', '_self', 28, 1, 1, 0), (50, '22', 'Home/Rules', '_self', 29, 1, 1, 0);
INSERT INTO `menu_value` (`menuid`, `languagecode`, `name`) VALUES
  (22, 2, 'Home'), (22, 3, '首页'),
  (23, 1, 'Tin tức'), (23, 2, 'News'), (23, 3, '新闻'),
  (24, 1, 'Tin nóng'), (24, 2, 'Hot news'), (24, 3, '热点新闻'),
  (25, 1, 'Công nghệ'), (25, 2, 'Technology'), (25, 3, '科技'),
  (26, 1, 'Ảnh'), (26, 2, 'Photos'), (26, 3, '图片'),
  (27, 1, 'Ảnh hài'), (27, 2, 'Comic photos'), (27, 3, '搞笑图片'),
  (28, 1, 'Ảnh sexy'), (28, 2, 'Sexy photos'), (28, 3, '性感图片'),
  (29, 1, 'Video'), (29, 2, 'Videos'), (29, 3, '视频'),
  (30, 1, 'Truyện'), (30, 2, 'Stories'), (30, 3, '故事'),
  (31, 1, 'Truyện tình yêu'), (31, 2, 'Love stories'), (31, 3, '爱情故事'),
  (32, 1, 'Truyện ngắn'), (32, 2, 'Short stories'), (32, 3, '短篇故事'),
  (33, 1, 'Truyện cười'), (33, 2, 'Comic stories'), (33, 3, '笑话'),
  (34, 1, 'Truyện Vova'), (34, 2, 'Vova stories'), (34, 3, 'Vova故事'),
  (35, 1, 'Truyện ma'), (35, 2, 'Ghost stories'), (35, 3, '鬼故事'),
  (36, 1, 'Lời khuyên'), (36, 2, 'Advice'), (36, 3, '建议'),
  (37, 1, 'Tình yêu'), (37, 2, 'Love'), (37, 3, '爱情'),
  (38, 1, 'Gia đình'), (38, 2, 'Family'), (38, 3, '家庭'),
  (39, 1, 'Công sở'), (39, 2, 'Workplace'), (39, 3, '职场'),
  (40, 1, 'Mang thai'), (40, 2, 'Pregnancy'), (40, 3, '怀孕'),
  (41, 1, 'Rage comic'), (41, 2, 'Rage comics'), (41, 3, '暴走漫画'),
  (42, 1, 'Meme'), (42, 2, 'Memes'), (42, 3, '表情包'),
  (43, 1, 'Tìm kiếm'), (43, 2, 'Search'), (43, 3, '搜索'),
  (44, 1, 'Đăng bài'), (44, 2, 'Post'), (44, 3, '投稿'),
  (45, 1, 'Liên hệ'), (45, 2, 'Contact'), (45, 3, '联系我们'),
  (46, 1, 'Về chúng tôi'), (46, 2, 'About us'), (46, 3, '关于我们'),
  (47, 1, 'Giới thiệu'), (47, 2, 'Introduction'), (47, 3, '介绍'),
  (48, 1, 'Chính sách'), (48, 2, 'Policy'), (48, 3, '政策'),
  (49, 1, 'Hỏi đáp'), (49, 2, 'FAQ'), (49, 3, '常见问题'),
  (50, 1, 'Nội quy'), (50, 2, 'Rules'), (50, 3, '规则');

-- the site's own entry, which About us shows (the active client login with id 1004)
INSERT INTO `relaxmember` (`id`, `name`, `birthday`, `gender`, `hometown`, `degree`, `mail`, `tel`, `image`, `active`)
  VALUES (1004, 'Relax', '2014-01-01', 0, 'Hà Nội', '', 'hello@mail.example', '0123456789', '', 1);
INSERT INTO `relaxlogin` (`id`, `username`, `password`, `displayname`, `active`, `role`, `countbrower`, `countdelete`, `countpost`, `Staffid`, `memberid`)
  VALUES (1004, 'hello@mail.example', NULL, 'Relax.VN', 1, 3, 0, 0, 0, NULL, 1004);

-- one admin menu per photo category 6-7, granted to the first administrator, so the
-- photo pages (PostPhoto, BrowerPhoto, ...) list these categories (menu id = 100 + category id)
INSERT IGNORE INTO `menu_ref` (`id`, `parent`, `link`, `target`, `ord`, `active`, `type`, `categoryid`)
  SELECT 100 + `id`, NULL, 'Admin/PostPhoto.aspx', '_self', 100 + `id`, 1, 2, `id` FROM `category_ref` WHERE `id` BETWEEN 6 AND 7;
INSERT IGNORE INTO `menu_value` (`menuid`, `languagecode`, `name`)
  SELECT 100 + `categoryid`, 1, `name` FROM `category_value` WHERE `categoryid` BETWEEN 6 AND 7 AND `languagecode` = 1;
INSERT INTO `relaxmenu_managermember` (`managermemberid`, `menuid`, `active`)
  SELECT 1, `id`, 1 FROM `menu_ref` m WHERE `id` BETWEEN 106 AND 107
    AND NOT EXISTS (SELECT 1 FROM `relaxmenu_managermember` g WHERE g.`managermemberid` = 1 AND g.`menuid` = m.`id`);

-- one admin menu per news, story and advice category 9-19, granted to the first
-- administrator, so the posting pages list these categories (menu id = 100 + category id)
INSERT IGNORE INTO `menu_ref` (`id`, `parent`, `link`, `target`, `ord`, `active`, `type`, `categoryid`)
  SELECT 100 + `id`, NULL, 'Admin/PostConfide.aspx', '_self', 100 + `id`, 1, 2, `id` FROM `category_ref` WHERE `id` BETWEEN 9 AND 19;
INSERT IGNORE INTO `menu_value` (`menuid`, `languagecode`, `name`)
  SELECT 100 + `categoryid`, 1, `name` FROM `category_value` WHERE `categoryid` BETWEEN 9 AND 19 AND `languagecode` = 1;
INSERT INTO `relaxmenu_managermember` (`managermemberid`, `menuid`, `active`)
  SELECT 1, `id`, 1 FROM `menu_ref` m WHERE `id` BETWEEN 109 AND 119
    AND NOT EXISTS (SELECT 1 FROM `relaxmenu_managermember` g WHERE g.`managermemberid` = 1 AND g.`menuid` = m.`id`);

-- the site's own contact details, which the public Contact page shows, are the contact row of type 1
-- (visitors' enquiries are type 2)
INSERT INTO `contact` (`name`, `company`, `address`, `tel`, `mail`, `title`, `detail`, `date`, `isanswer`, `type`, `active`)
  SELECT 'Relax', 'Relax.VN', 'Hà Nội', '0123456789', 'hello@mail.example', 'Relax', 'Relax.VN – Hài hước thả ga, mọi lúc mọi nơi!', NOW(), 0, 1, 1
  FROM DUAL WHERE NOT EXISTS (SELECT 1 FROM `contact` WHERE `type` = 1);

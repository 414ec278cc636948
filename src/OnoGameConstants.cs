namespace RenneDor.Ezsocio.Core
{
    /// <summary>
    /// Site-wide settings: image paths, list sizes and user-facing messages. Every member is
    /// static, so the class is never instantiated to read them.
    /// </summary>
    public class OnoGameConstants
    {
        /// <summary>
        /// Fixed file name for a user's avatar inside the user's image folder. DEFAULT_USER_LOGO is
        /// the fallback path when no uploaded avatar is used.
        /// </summary>
        public const string USER_LOGO_NAME = "avatar_99.jpg";
        public const string DEFAULT_USER_LOGO = "/Themes/Standard/Images/120_0_0.gif";
        /// <summary>
        /// {0}为UserID
        /// </summary>
        public const string USER_IMAGE_FOLDER = "/Content/Images/Uploads/user_{0}";
        /// <summary>
        /// Both avatar folders nest under USER_IMAGE_FOLDER and take the same {0} user ID. For user
        /// 42 this gives "/Content/Images/Uploads/user_42/avatar/sourceImage", so a change to the
        /// base path must be repeated here.
        /// </summary>
        public const string USER_SOURCEIMAGE_FOLDER = "/Content/Images/Uploads/user_{0}/avatar/sourceImage";
        public const string USER_SMALLIMAGE_FOLDER = "/Content/Images/Uploads/user_{0}/avatar/smallImage";
        /// <summary>
        /// 机构首页logo
        /// </summary>
        public const string ORG_LOGO_NAME = "orglog_99.jpg";
        /// <summary>
        /// Fallback image path for an organisation home page logo, paired with ORG_LOGO_NAME.
        /// </summary>
        public const string DEFAULT_ORG_LOGO = "/Themes/Standard/Images/orglogo.gif";
        /// <summary>
        /// {0}为OrgID
        /// </summary>
        public const string ORG_IMAGE_FOLDER = "/Content/Images/Uploads/org_{0}";
        /// <summary>
        /// 广告图片
        /// </summary>
        public const string AD_FOLDER = "/Content/Images/Advertise/";

        /// <summary>
        /// 登陆失败
        /// </summary>
        public const string MESSAGE_LOGIN_FAILED = "请输入正确的用户名或密码";

        /// <summary>
        /// 注册失败
        /// </summary>
        public const string MESSAGE_REGISTER_FAILED = "该账号地址已经被注册，请重新输入";


        /// <summary>
        /// 已发送添加好友请求
        /// </summary>
        public const string FRIENDREQUEST_SECCESS = "已发送添加好友请求，请等待对方回应！";
        /// <summary>
        /// 对方已拒绝添加为好友
        /// </summary>
        public const string FRIENDREQUEST_FAILED = "对方拒绝被添加为好友！";
        /// <summary>
        /// 已发送过好友请求
        /// </summary>
        public const string FRIENDREQUEST_REPEAT = "已发送请求，等待对方处理，请勿重复发送！";
        /// <summary>
        /// 最近访客
        /// </summary>
        public const int TOP_VISITOR_COUNT = 6;
        public const int NAV_COUNT_BLOG = 5;
        /// <summary>
        /// 最大Feed长度
        /// </summary>
        public const int MAX_FEED_CONTENT_SIZE = 1024;
        /// <summary>
        /// 访客列表一行最多展示数
        /// </summary>
        public const int USERLIST_SIZE = 5;
        /// <summary>
        /// 机构列表一行最多展示数
        /// </summary>
        public const int ORGLIST_LIZE = 5;
        /// <summary>
        /// 访问记录
        /// </summary>
        public const int FEED_DISPLAY_COUNT = 10;
        /// <summary>
        /// 访问记录
        /// </summary>
        public const int Visiter_DISPLAY_COUNT = 2;
        /// <summary>
        /// 访问记录
        /// </summary>
        public const int FRIEND_PAGECOUNT = 12;
       
        /// <summary>
        /// 即将上线数
        /// </summary>
        public const int NAV_COUNT = 3;

        /// <summary>
        /// 总线路数
        /// </summary>
        public const int ROLE = 2;
        /// <summary>
        /// 每条线路中的站台数
        /// </summary>
        public const int STATE = 1;
        
        //底部显示信息数
        /// <summary>
        /// 底部热点机构总数
        /// </summary>
        public const int HOT_ORG_COUNT = 1;
        /// <summary>
        /// 底部热点人物总数
        /// </summary>
        public const int HOT_PERSON_COUNT = 1;
        
         
        /// <summary>
        /// 展示热门综合文章总数
        /// </summary>
        public const int SERVER_TOPARTICLE_COUNT = 10;
        /// <summary>
        /// 展示推介机构总数
        /// </summary>
        public const int SERVER_TOPORG_COUNT = 3;
        /// <summary>
        /// 展示机构最新文章总数
        /// </summary>
        public const int SERVER_ORGARTICLE_COUNT = 5;

        /// <summary>
        /// 根据标签展示文章总数
        /// </summary>
        public const int SERVER_ARTICLE_COUNT = 10;

        /// <summary>
        /// 根据标签展示
        /// </summary>
        public const int CUSTOMTAG_COUNT = 10;

        /// <summary>
        /// 根据标签展示
        /// </summary>
        public const string SYSTEM_TAG_NAME = "热门";

        /// <summary>
        /// 根据标签展示
        /// </summary>
        public const string SYSTEM_TAG_NEWS = "新闻";

        /// <summary>
        /// 根据标签展示
        /// </summary>
        public const string SYSTEM_TAG_IMAGE = "图片";

        /// <summary>
        /// 根据标签展示
        /// </summary>
        public const string SYSTEM_TAG_VIDEO = "视频";

        /// <summary>
        /// 根据标签展示
        /// </summary>
        public const int SYSTEM_TAG_COUNT = 4;

        public const int FEED_PHOTO_COUNT = 4;

        public const int SHARE_LIST_COUNT = 10;

        public const int SHARE_RECENT_COUNT = 3;

        /// <summary>
        /// The members from here on are static fields, not const. Any code can reassign them at
        /// runtime, and other assemblies read the current value instead of a value compiled into
        /// their own code.
        /// </summary>
        public static string MSMQ_ADDERSS = "msmq_address";

        /// <summary>
        /// Pixel limits for image processing. Both avatar sizes are square: 130 by 130, and 50 by
        /// 50 for the small avatar.
        /// </summary>
        public static int MAX_IMAGE_WIDTH = 600;
        public static int MAX_SMALLIMAGE_WIDTH = 200;
        public static int MAX_SMALLIMAGE_HEIGHT = 200;
        public static int AVATAR_WIDTH = 130;
        public static int AVATAR_HEIGHT = 130;
        public static int SMALLAVATAR_WIDTH = 50;
        public static int SMALLAVATAR_HEIGHT = 50;
    }

}

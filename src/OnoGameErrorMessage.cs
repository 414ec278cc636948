/*
 * Maps integer result codes for registration, image upload, email and password operations to
 * user-facing messages. Each code is a public static field, errorMap pairs each one with its text
 * through ErrorMapping, and GetErrorMessage scans that array, falling back to the undefined-error
 * text.
 */
namespace RenneDor.Ezsocio.Core
{
    /// <summary>
    /// Code and message pair, set only in the constructor and read-only afterwards.
    /// </summary>
    internal class ErrorMapping
    {
        int errorCode;
        string errorMessage;

        internal ErrorMapping(int errorCode, string errorMessage)
        {
            this.errorCode = errorCode;
            this.errorMessage = errorMessage;
        }

        internal int ErrorCode
        {
            get { return errorCode; }
        }

        internal string ErrorMessage
        {
            get { return errorMessage; }
        }
    }

    public static class OnoGameErrorMessage
    {
        #region ONO GAME ERROR CODING

        public static int ONO_GAME_SUCCESS = 0;
        public static int ONO_REGISTER_FAILED = 3;

        //UPLOAD Error Coding:100 -104
        public static int ONO_IMAGE_UPLOAD_SUCCESS = 100;
        public static int ONO_IMAGE_UPLOAD_CONTEXT_NULL = 101;
        public static int ONO_IMAGE_TYPE_NOT_SUPPORT = 102;
        public static int ONO_IMAGE_TOO_LARGE = 103;
        public static int ONO_IMAGE_SAVE_ERROR = 104;
        /// <summary>
        /// 发送验证邮件成功
        /// </summary>
        public static int ONO_EMAIL_SUCCESS = 200;
        /// <summary>
        /// 发送验证邮件失败
        /// </summary>
        public static int ONO_EMAIL_FAILED = 201;
        /// <summary>
        /// 更改用户密码成功
        /// </summary>
        public static int ONO_CHANGE_PWD_SUCCESS = 202;

       

        public static int ONO_UNDEFINED_ERROR = 9999;

        #endregion ONO GAME ERROR CODING

        /// <summary>
        /// Static initializers run in textual order, so this array captures the values the code
        /// fields have at type load; reassigning a public code field later does not change the map.
        /// The success codes 0 and 100 map to an empty string.
        /// </summary>
        internal static ErrorMapping[] errorMap =
       {
          new ErrorMapping(ONO_GAME_SUCCESS, string.Empty),
          new ErrorMapping(ONO_REGISTER_FAILED, "注册用户失败"),
          new ErrorMapping(ONO_IMAGE_UPLOAD_SUCCESS, string.Empty),
          new ErrorMapping(ONO_IMAGE_UPLOAD_CONTEXT_NULL, "上传参数为空"),
          new ErrorMapping(ONO_IMAGE_TYPE_NOT_SUPPORT, "图片格式不支持"),
          new ErrorMapping(ONO_IMAGE_TOO_LARGE, "图片太大，无法上传"),
          new ErrorMapping(ONO_IMAGE_SAVE_ERROR, "图片保存失败"),
          new ErrorMapping(ONO_UNDEFINED_ERROR, "发生未定义错误"),
          new ErrorMapping(ONO_EMAIL_SUCCESS, "发送邮件成功"),
          new ErrorMapping(ONO_EMAIL_FAILED, "发送邮件失败"),
          new ErrorMapping(ONO_CHANGE_PWD_SUCCESS, "修改密码成功")
       };

        /// <summary>
        /// Linear scan that returns the first matching entry; for example 103 returns the
        /// ONO_IMAGE_TOO_LARGE text, while an unlisted code such as 5 falls through to the second
        /// loop and returns the text stored for 9999.
        /// </summary>
        public static string GetErrorMessage(int  errorCode)
        {
            for (int i = 0; i < errorMap.Length; i++)
                if (errorCode == errorMap[i].ErrorCode) return errorMap[i].ErrorMessage;

            for (int i = 0; i < errorMap.Length; i++)
                if (errorMap[i].ErrorCode == ONO_UNDEFINED_ERROR) return errorMap[i].ErrorMessage;

            // Reached only when no entry carries the undefined-error code.
            return string.Empty;
        }
    }
}

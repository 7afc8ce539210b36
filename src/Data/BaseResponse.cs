/*
 * Holds the reply fields shared by responses: a numeric return_code and return_msg, a sign, and an
 * error code and message exposed through properties over private fields.
 */
namespace SyraLia.Data
{
   public class BaseResponse
    {
        /// <summary>
        /// 返回码 0：成功 -1：失败 -2：表示状态不确定
        /// </summary>
        public int return_code;
        /// <summary>
        /// 返回信息
        /// </summary>
        public string return_msg;

        private string error_code;
        private string error_msg;
        public string Error_code { get => error_code; set => error_code = value; }
        public string Error_msg { get => error_msg; set => error_msg = value; }
        public string sign;
    }
}

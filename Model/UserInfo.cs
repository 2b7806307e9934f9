namespace Model
{
    /// <summary>
    /// 用户信息 实体
    /// </summary>
    public class UserInfo
    {
        public int UserId { get; set; }
        public string UserName { get; set; }
    }
}

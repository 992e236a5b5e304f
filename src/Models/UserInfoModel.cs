/*
 * Holds only UserId, which FormatterService.ResultToUserInfo fills from a JSON body.
 */
namespace ZensaNex.CydeLio.App.Models
{
    public class UserInfoModel
    {
        public int UserId { get; set; }

    }
}

/*
 * Treats any ResponseStatus whose numeric value is above zero as success.
 */
namespace GooglePlayGames.BasicApi {
    public class CommonTypesUtil {
        public static bool StatusIsSuccess(ResponseStatus status) {
            return status > 0;
        }
    }
}

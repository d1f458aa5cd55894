/*
 * Three-member enum; CommonSocial is zero, so it is the default value.
 */
namespace Survival.Windows; 

public enum SocialType {
    CommonSocial,
    Instagram,
    Telegram
}

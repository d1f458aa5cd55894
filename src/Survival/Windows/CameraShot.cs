/*
 * Two-member enum; Far is zero, so an unset field defaults to Far.
 */
namespace Survival.Windows; 

public enum CameraShot {
    Far,
    Close
}

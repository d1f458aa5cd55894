/*
 * Two-member enum; Billboard is zero and therefore the default mode.
 */
namespace UiParticles;

public enum UiParticleRenderMode {
	Billboard,
	StreachedBillboard
}

/*
 * NMT command names carried by the nmtType attribute, with unknown as fallback.
 */
namespace FSCanCommunication {
    public enum enumNMTType {
        unknown,
        startNode,
        stopNode,
        enterPreOperational,
        resetNode,
        resetCommunication
    }
}

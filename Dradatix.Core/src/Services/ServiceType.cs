/*
 * Names four service kinds; members take default values zero through three.
 */
namespace Dradatix.Core.Services {
    
    public enum ServiceType {
        
        List,
        
        Lodge,
        
        Prefill,
        
        Prelodge,
    }
}

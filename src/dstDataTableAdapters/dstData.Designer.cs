namespace RALTAVEL.dstDataTableAdapters {
    
    
    public class dstData {
    }
}

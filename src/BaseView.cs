public class BaseView {
    // MiddleUI reaches LoadingView as its load state, where 1 is LoadingDefine.loadRes.
    public enum PanelType {
        MiddleUI = 1
    }
}

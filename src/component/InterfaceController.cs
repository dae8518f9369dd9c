/*
 * Keeps one active layout screen chosen from the serialized layout components. ShowLayout plays
 * the outgoing screen's exit animation and the incoming screen's intro. Tick, called from
 * GameController.FixedUpdate, forwards updates only to the active screen.
 */
using UnityEngine;

public class InterfaceController : Singleton<InterfaceController> {

    private LayoutScreen currentLayout;
    private InterfaceLayoutScreen layoutScreen;

    public InterfaceLayoutPickTeam layoutPickTeam;
    public InterfaceLayoutHome layoutHome;
    public InterfaceLayoutGame layoutGame;
    public InterfaceLayoutEndGame layoutEndGame;
    public InterfaceLayoutRanking layoutRanking;
	public InterfaceLayoutSettings layoutSettings;
    public InterfaceUnlockLayout layoutUnlock;
    
    protected InterfaceController () {
    }

    public void Init() {
        currentLayout = LayoutScreen.Null;
    }

    public void Tick() {
        if (layoutScreen != null) {
            layoutScreen.Tick();
        }
    }

    public void HideCurrentLayout() {
        if(layoutScreen != null) {
            layoutScreen.AnimateExit();          
        }

        // Only the screen reference is cleared; currentLayout keeps its value. A later ShowLayout
        // for that same layout is then ignored by the equality check.
        layoutScreen = null;
    }

    public void ShowLayout( LayoutScreen layout ) {       
        
        // Asking for the layout already shown, or for Null, does nothing, so the intro is not
        // replayed.
        if(layout == currentLayout || layout == LayoutScreen.Null) {
            return;
        }
        
        if(layoutScreen != null) {
            layoutScreen.AnimateExit();          
        }

        switch(layout) {
        case LayoutScreen.PickTeam:
            layoutScreen = layoutPickTeam;
            break;
        case LayoutScreen.Home:
            layoutScreen = layoutHome;
            break;
        case LayoutScreen.Ranking:
            layoutScreen = layoutRanking;
            break;
        case LayoutScreen.Game:
            layoutScreen = layoutGame;
            break;
        case LayoutScreen.End:
            layoutScreen = layoutEndGame;
            break;
		case LayoutScreen.Settings:
            layoutScreen = layoutSettings;
            break;
        case LayoutScreen.Unlock:
            layoutScreen = layoutUnlock;
            break;
        }

        currentLayout = layout;
        layoutScreen.AnimateIntro();
    }

    public LayoutScreen GetCurrentLayout() {
        return currentLayout;
    }

}

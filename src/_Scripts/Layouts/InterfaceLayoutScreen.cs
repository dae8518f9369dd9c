/// <summary>
/// Declares the four members that a layout screen implements.
/// </summary>
public interface InterfaceLayoutScreen {
	
	void Init();
	
	void AnimateIntro();
	
	void AnimateExit();
	
	void Tick();
	
}

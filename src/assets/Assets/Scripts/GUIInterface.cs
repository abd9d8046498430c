/*
 * Acts as a hub of events between the game's GUI and its controllers. A caller invokes a lowercase
 * method such as pauseGame, and that method raises the matching event, passing any arguments
 * through unchanged. Each raising method checks for subscribers first, so raising an event that
 * nobody listens to does nothing. The properties only hold cameras and GUI objects that other
 * scripts set and read. GameController, on the same GameObject, subscribes in Awake to the start,
 * pause, continue, end, exit, field data and poison events, and stores its main camera in
 * GameCamera.
 */
using UnityEngine;
using customDataTypes;
using System.Collections.Generic;

public class GUIInterface : MonoBehaviour {

	/// <summary>
	/// There is one delegate type per event. Only the skill icon, start data, field data, end data,
	/// blizzard and poison signatures carry arguments.
	/// </summary>
	public delegate void StartGame();
	public delegate void PauseGame();
	public delegate void PauseGameTutorial();
	public delegate void ContinueGame();
	public delegate void ContinueGameTutorial();
	public delegate void EndGame();
	public delegate void Exit();
	public delegate void StartPulzeMyButton();
	public delegate void StopPulzeMyButton();
	public delegate void StartPulzeMyActiveSkillIndicatorIcon(int _skillcode);
	public delegate void StopPulzeMyActiveSkillIndicatorIcon();
	public delegate void StartPulzeMyButton2();
	public delegate void StopPulzeMyButton2();
	public delegate void StartPointMyDefenseButton();
	public delegate void StopPointMyDefenseButton();
	public delegate void SetStartGameData(Vector3 position, float startSignTime);
	public delegate void SetFieldGameData(Vector3 pos, float followModifier, float followDistance, float timeToBlanketRise, float fieldDistance, GameObject player, List<GameObject> enemys);
	public delegate void SetEndGameData(Vector3 pos);
	public delegate void SetBlizzardSkillScreen(bool onOff);
	public delegate void SetPoisonSkill(bool onOff);
	/// <summary>
	/// Subscribers run in the order they were added. If one of them throws, the rest of that raise
	/// is skipped.
	/// </summary>
	public event StartGame myStartGame;
	public event PauseGame myPauseGame;
	public event PauseGameTutorial myPauseGameTutorial;
	public event ContinueGame myContinueGame;
	public event ContinueGameTutorial myContinueGameTutorial;
	public event EndGame myEndGame;
	public event Exit myExit;
	public event StartPulzeMyButton myStartPulzeMyButton;
	public event StopPulzeMyButton myStopPulzeMyButton;
	public event StartPulzeMyActiveSkillIndicatorIcon myStartPulzeMyActiveSkillIndicatorIcon;
	public event StopPulzeMyActiveSkillIndicatorIcon myStopPulzeMyActiveSkillIndicatorIcon;
	public event StartPulzeMyButton2 myStartPulzeMyButton2;
	public event StopPulzeMyButton2 myStopPulzeMyButton2;
	public event StartPointMyDefenseButton myStartPointMyDefenseButton;
	public event StopPointMyDefenseButton myStopPointMyDefenseButton;
	public event SetStartGameData mySetStartGameData;
	public event SetFieldGameData mySetFieldGameData;
	public event SetEndGameData mySetEndGameData;
	public event SetBlizzardSkillScreen mySetBlizzardSkillScreen;
	public event SetPoisonSkill mySetPoisonSkill;
	
	
	//camera which is used for touchh handler
	private Camera myCamera;
	public Camera MyCameraToTuchhandler{
		get{
			return myCamera;	
		}
		set{
			myCamera = value;	
		}
	}
	
	/// <summary>
	/// GameController.Awake fills this with its mainCamera, so it stays null until that Awake has
	/// run.
	/// </summary>
	private Camera gameCamera;
	public Camera GameCamera{
		get{
			return gameCamera;	
		}
		set{
			gameCamera = value;	
		}
	}
	
	private GameObject pulzingButton;
	public GameObject PulzingButton {
		get {
			return this.pulzingButton;
		}
		set {
			pulzingButton = value;
		}
	}
	
	private GameObject pulzingButton2;
	public GameObject PulzingButton2 {
		get {
			return this.pulzingButton2;
		}
		set {
			pulzingButton2 = value;
		}
	}
	
	
	private GameObject pauseButton;
	public GameObject PauseButton {
		get {
			return this.pauseButton;
		}
		set {
			pauseButton = value;
		}
	}
	private BaseThreeStateButton defenseButton;
	public BaseThreeStateButton DefenseButton {
		get {
			return this.defenseButton;
		}
		set {
			defenseButton = value;
		}
	}
	
	private GameObject defenseButtonView;
	public GameObject DefenseButtonView {
		get {
			return this.defenseButtonView;
		}
		set {
			defenseButtonView = value;
		}
	}
	
	private GameObject tutorailNext;
	public GameObject TutorailNext {
		get {
			return this.tutorailNext;
		}
		set {
			tutorailNext = value;
		}
	}
	
	private GameObject tutorailTurtle;
	public GameObject TutorailTurtle {
		get {
			return this.tutorailTurtle;
		}
		set {
			tutorailTurtle = value;
		}
	}
	
	
	/// <summary>
	/// Both Unity callbacks are empty, so the component does no per-frame work and only reacts when
	/// its methods are called.
	/// </summary>
	void Start () {
	
	}
	
	void Update () {
	}
	
	
	/// <summary>
	/// GameController answers by starting the camera fly-in and the blanket fade. Its field data
	/// should therefore be set before this is raised.
	/// </summary>
	public void startGame()
	{
		if(this.myStartGame != null){
			this.myStartGame();	
		}
	}
	
	public void pauseGame()
	{
		if(this.myPauseGame != null){
			this.myPauseGame();	
		}
	}
	
	public void continueGame()
	{
		if(this.myContinueGame != null){
			this.myContinueGame();	
		}
	}
	
	public void pauseGameTutorial()
	{
		if(this.myPauseGameTutorial != null){
			this.myPauseGameTutorial();	
		}
	}
	
	
	public void continueGameTutorial()
	{
		if(this.myContinueGameTutorial != null){
			this.myContinueGameTutorial();	
		}
	}
	
	public void endGame()
	{
		if(this.myEndGame != null){
			this.myEndGame();	
		}
	}
	
	/// <summary>
	/// GameController's handler unsubscribes itself and destroys its GameObject, which also holds
	/// this component, so Unity removes this interface at the end of that frame. Handlers removed
	/// during the raise still run, because a raise uses the subscriber list captured when it began.
	/// </summary>
	public void exit()
	{
		if(this.myExit!= null){
			this.myExit();	
		}
	}
	
	public void startPulzeMyButton()
	{
		if(this.myStartPulzeMyButton!= null){
			this.myStartPulzeMyButton();	
		}
	}
	
	public void stopPulzeMyButton()
	{
		if(this.myStopPulzeMyButton!= null){
			this.myStopPulzeMyButton();	
		}
	}
	
	/// <summary>
	/// The skill code is handed on as given. This method neither checks it nor maps it.
	/// </summary>
	public void startPulzeMyActiveSkillIndicatorIcon(int _skillcode)
	{
		if(this.myStartPulzeMyActiveSkillIndicatorIcon != null){
			this.myStartPulzeMyActiveSkillIndicatorIcon(_skillcode);	
		}
	}
	
	public void stopPulzeMyActiveSkillIndicatorIcon()
	{
		if(this.myStopPulzeMyActiveSkillIndicatorIcon != null){
			this.myStopPulzeMyActiveSkillIndicatorIcon();	
		}
	}
	
	public void startPulzeMyButton2()
	{
		if(this.myStartPulzeMyButton2!= null){
			this.myStartPulzeMyButton2();	
		}
	}
	
	public void stopPulzeMyButton2()
	{
		if(this.myStopPulzeMyButton2!= null){
			this.myStopPulzeMyButton2();	
		}
	}
	
	public void startPointMyDefenseButton()
	{
		if(this.myStartPointMyDefenseButton!= null){
			this.myStartPointMyDefenseButton();	
		}
	}
	
	public void stopPointMyDefenseButton()
	{
		if(this.myStopPointMyDefenseButton!= null){
			this.myStopPointMyDefenseButton();	
		}
	}
	
	public void setStartGameData(Vector3 position, float startSignTime)
	{
		if(this.mySetStartGameData!= null){
			this.mySetStartGameData(position,startSignTime);
		}
	}
	
	/// <summary>
	/// GameController stores these values, derives its blanket fade rate from timeToBlanketRise,
	/// and starts following player once it reaches its game phase.
	/// </summary>
	public void setFieldGameData(Vector3 pos, float followModifier, float followDistance, float timeToBlanketRise, float fieldDistance, GameObject player,  List<GameObject> enemys)
	{
		if(this.mySetFieldGameData!= null){
			this.mySetFieldGameData(pos,followModifier,followDistance,timeToBlanketRise,fieldDistance,player,enemys);
		}
	}
	public void setEndGameData(Vector3 pos)
	{
		if(this.mySetEndGameData!= null){
			this.mySetEndGameData(pos);
		}
	}
	
	public void setBlizzardSkillScreen(bool onOff)
	{
		if(this.mySetBlizzardSkillScreen!= null){
			this.mySetBlizzardSkillScreen(onOff);
		}
	}
	
	/// <summary>
	/// GameController's handler turns the emission of its poison particle emitter on or off.
	/// </summary>
	public void setPoisonSkill(bool onOff)
	{
		if(this.mySetPoisonSkill!= null){
			this.mySetPoisonSkill(onOff);
		}
	}
}

/*
 * Drives a physics-based player vehicle from keyboard, tilt or an on-screen joystick, fires
 * rockets on a cooldown and draws a damage bar. Start sizes the bar and shows or hides the
 * on-screen widgets for the chosen control mode. Update only latches a space press, which
 * FixedUpdate consumes so keyboard shots happen on a physics step. FixedUpdate drains the shared
 * static addDamage into damage, turns the transform directly and pushes the rigidbody with a
 * clamped force; rocketScript raises both statics on enemy hits.
 */
using UnityEngine;

public class playercontroller : MonoBehaviour
{
	public Rigidbody rocket;
	public GameObject firePos;
	public GameObject firelight;
	public GUITexture fireButton;
	public GUITexture joyInner;
	public GUITexture joyOuter;
	public GameObject explosion;

	private int moveSpeed=20;
	private int turnSpeed=200;
	private int rocketSpeed=10;
	float x;
	float y;
	float joyX;
	float joyY;

	float forwards=0;
	float turn;
	public Texture2D emptyTex;
	public Texture2D fullTex;

	private Vector2 pos = new Vector2(0,0);
	private Vector2 size = new Vector2(0,0);
	
	/// <summary>
	/// Filled fraction of the damage bar, 0 to 1; it is static so rocket hits can raise it, which
	/// is why Start resets it.
	/// </summary>
	public static float damage = 0;
	private float nextShotTime=0.0f;
	private float fireDelay=0.4f;
	Vector3 joy;
	/// <summary>
	/// fingerId of the touch on the joystick this step, or -1 when none, which snaps the knob back
	/// to rest.
	/// </summary>
	int moveIndex=-1;

	/// <summary>
	/// Pending damage, moved into damage 0.01 per physics step so the bar fills gradually.
	/// </summary>
	public static float addDamage;
	Quaternion targetRotation;

	float innerAdjX;
	float innerAdjY;
	float iX;
	float iY;
	Vector3 rot;
	Rigidbody rocketClone;
	bool firePressed;
		
	void Start()
	{	
		damage=0;
		// The bar is a sixth of the screen wide and a quarter of that tall; on a 1200 px wide
		// screen it is 200×50 with its left edge at 1200-200-300=700.
		size.x = Screen.width/6;
		size.y = size.x/4;
		pos.x=Screen.width-size.x-Screen.width/4;
		pos.y=Screen.height*0.9f;
		GetComponent<Rigidbody>().centerOfMass=new Vector3(0,0,0);
		moveSpeed=20;
		turnSpeed=200;
	
		joy=joyInner.transform.position;	
		joyX=joyInner.transform.position.x;
		joyY=joyInner.transform.position.y;
		if(settings.controls==1)//accelerometer
		{
			joyInner.GetComponent<GUITexture>().enabled=false;
			joyOuter.GetComponent<GUITexture>().enabled=false;	
		}
		if(settings.controls==0)//on screen controls
		{
			joyInner.GetComponent<GUITexture>().enabled=true;
			joyOuter.GetComponent<GUITexture>().enabled=true;	
			fireButton.GetComponent<GUITexture>().enabled=true;
		}
		if(settings.controls==2)//keyboard controls
		{
			fireButton.GetComponent<GUITexture>().enabled=false;
			joyInner.GetComponent<GUITexture>().enabled=false;
			joyOuter.GetComponent<GUITexture>().enabled=false;					
		}
	}
	void OnGUI() 
	{ 
		GUI.BeginGroup (new Rect (pos.x, pos.y, size.x, size.y));
			GUI.DrawTexture(new Rect(0,0,size.x, size.y),emptyTex);
			// A clipping group of width size.x*damage shows only that part of fullTex; damage 0.25
			// on a 200 px bar shows 50 px.
			GUI.BeginGroup (new Rect (0, 0, size.x*damage, size.y));
				GUI.DrawTexture(new Rect(0,0,size.x, size.y),fullTex);
			GUI.EndGroup ();
        GUI.EndGroup ();
	}	
	// a key press is kept for the next physics step, which not every frame has
	void Update()
	{
		if(Input.GetKeyDown("space") && Time.timeScale>0)
		{
			firePressed=true;
		}
	}
	void FixedUpdate()
	{	

		if(addDamage>0)
		{
			// addDamage 0.1 takes ten steps to add 0.1 to damage.
			damage+=0.01f;
			addDamage-=0.01f;
			if(damage>=1)
			{
				// Clearing addDamage stops further draining once the player is dead.
				addDamage=0;
				setupscene.gameState=3;
				GetComponent<Renderer>().enabled = false;
				Destroy( Instantiate( explosion, transform.position, Quaternion.identity ), 1 );
			}
		}

		forwards=0;
		// The choice is made on platformVersion; case 2 reads the keyboard axes.
		switch(settings.platformVersion)//keyboard
		{
			case 2:
			forwards=Input.GetAxis("Vertical");
			turn=Input.GetAxis("Horizontal");
			if (firePressed)
			{
				firePressed=false;
				fire();
			}
			rot=new Vector3(0,0,turn);
			transform.Rotate(rot * Time.deltaTime * turnSpeed);
			break;
			default://touch screen
			{
				if(settings.controls==1)//accelerometer
				{
					// Thrust is zero at acceleration.y of -0.5 and each 0.1 beyond adds 1, so
					// -0.45 gives 0.5, later clamped to ±0.8.
					forwards=(Input.acceleration.y+0.5f)*10;
					turn=Input.acceleration.x;
					rot=new Vector3(0,0,turn);
					transform.Rotate(rot * Time.deltaTime * turnSpeed*2);
				}
				moveIndex=-1;
				foreach (Touch touch in Input.touches)
				{
					if(fireButton.HitTest(touch.position) && touch.phase==TouchPhase.Began)
					{
						fire();
					}
					if( joyOuter.HitTest(touch.position) && touch.phase != TouchPhase.Ended)
					{

                    	// Touch offset from the joystick centre as a fraction of its half-size, -1
                    	// to 1 inside the rect; the knob moves a tenth of that.
                    	innerAdjX = (touch.position.x - joyOuter.GetScreenRect().center.x) / (joyOuter.GetScreenRect().width / 2f);
                    	innerAdjY = (touch.position.y - joyOuter.GetScreenRect().center.y) / (joyOuter.GetScreenRect().height / 2f);
						joyInner.transform.position=joy+new Vector3(innerAdjX / 10.0f,innerAdjY / 10.0f,0);
						moveIndex=touch.fingerId;

						// Steering uses normalized screen position relative to the knob's rest
						// spot: a touch 0.05 above it gives forwards 0.5.
						x=touch.position.x/Screen.width;
						y=touch.position.y/Screen.height;
						turn=x-joyX;
						rot=new Vector3(0,0,turn);
						transform.Rotate(rot * Time.deltaTime * turnSpeed*7);	
						forwards=(y-joyY)*10;
					}
				}
				if(moveIndex==-1)
				{
					joyInner.transform.position=joy;
				}
				break;
			}
		}

		//limit forward/backward movements
		if(forwards>0.8f){forwards=0.8f;}
		// Scaled tilt and touch input can exceed the range, so forwards is held to ±0.8.
		if(forwards<-0.8f){forwards=-0.8f;}
		//move
		GetComponent<Rigidbody>().AddForce(transform.right * forwards * moveSpeed);
	
		//explode if fall off
		if(transform.position.y<-2 && setupscene.gameState==1)
		{
			// Added on every step spent below -2, so damage soon reaches 1.
			addDamage+=1.1f;
		}

	}
	void fire()
	{
		if(Time.timeScale==0)
		{
			// While paused a fire press hides the exit button.
			setupscene.exitButton.enabled=false;
		}
		// nextShotTime is set 0.4 s ahead, allowing at most one rocket per 0.4 s, and only while
		// gameState is 1.
		if ( Time.time < nextShotTime || setupscene.gameState !=1 )
		return;
		rocketClone = (Rigidbody) Instantiate( rocket, firePos.transform.position, transform.rotation );
		rocketClone.velocity = transform.right * rocketSpeed;
		// rocketScript uses this tag to credit enemy kills and to skip player damage.
		rocketClone.tag="myRocket";
		Instantiate(firelight, firePos.transform.position, transform.rotation );
		nextShotTime = Time.time + fireDelay;
	}
}

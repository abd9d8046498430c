/*
 * Drag-to-scroll control for a Transform. While the mouse is held, each frame's pointer movement
 * is scaled from pixels to world units and applied to movableTransform. After release, the last
 * frame's motion is kept as momentum, which mitigateMomentum decays toward zero. Every update pass
 * clamps the transform between minimumPosition and maximumPosition, turns its position into a 0..1
 * fraction per enabled axis and raises OnPositionChanged; setting HorizontalPosition or
 * VerticalPosition runs the reverse conversion. Update does work only while pressed or while
 * requireUpdate is set. With tunnelMouseEvents on, press, release and hover are passed by raycast
 * to the objects under the pointer, unless the press has become a drag.
 */
using UnityEngine;

public class slider : MonoBehaviour, GeneralInputInterface {
  /// <summary>
  /// Compared against sqrMagnitude, so any vector shorter than about 0.224 (√0.05) counts as zero
  /// and ends coasting.
  /// </summary>
  private const float EPSILON = 0.05f;
  public delegate void FirstMoveHorizontal();
  public delegate void FirstMoveVertical();
  public delegate void defaultSliderDelegate(slider sender);

  public event defaultSliderDelegate OnPositionChanged;

  public bool horizontalMovementEnabled = false;
  public bool verticalMovementEnabled = true;

  /// <summary>
  /// Each hook fires at most once per press, since mousedown re-arms both indicators.
  /// </summary>
  public FirstMoveHorizontal OnFirstMoveHorizontal = null;
  public FirstMoveVertical OnFirstMoveVertical = null;

  public Transform  movableTransform= null ;

  private bool firstMoveHorizontalIndicator = true;
  private bool firstMoveVerticalIndicator   = true;

  /// <summary>
  /// Displacement applied once per frame after release: x is the last drag frame's world delta
  /// times deltaTime, y the same times 10. At 30 fps a 0.03 x delta leaves 0.001, already below
  /// EPSILON.
  /// </summary>
  private Vector3 momentum = new Vector3(0, 0, 0);
  private bool mousePressed = false;

  private Vector2 previousMousePosition = new Vector2();
  private Vector2 currentMousePosition  = new Vector2();

  public Vector2 minimumPosition = new Vector2();
  public Vector2 maximumPosition = new Vector2();
  /// <summary>
  /// Per-second cut in each momentum component's magnitude; with 0 on an axis, that axis never
  /// slows and requireUpdate stays set while it moves.
  /// </summary>
  public Vector3 mitigation      = new Vector3(0, 0, 0);
  public float camera_world_distance = 10.0f;
  /// <summary>
  /// World units per screen pixel on each axis, computed once in Start from the screen size.
  /// </summary>
  private Vector2 cameraToWorldTransform  = new Vector2();

  /// <summary>
  /// Lets Update run a pass while idle; set by the position setters, mousedown and forceRefresh,
  /// and re-set by mitigateMomentum only while momentum remains.
  /// </summary>
  private bool requireUpdate = true;

  /// <summary>
  /// Set by any nonzero movement during a press and cleared at the end of mouseup, so a drag keeps
  /// the forwarded mouseenter and mouseup from reaching the items below.
  /// </summary>
  private bool mouseDragged  = false;

  private  bool is_x_negatvie = false;
  private bool is_y_negative =false;

  public bool tunnelMouseEvents = false;

  /// <summary>
  /// Static, so shared by every slider. A mousedown or mouseup that starts while another is running
  /// returns at once. This stops the raycast SendMessage from re-entering them when it reaches this
  /// slider's own object.
  /// </summary>
  private static int callCounter = 0;

  private float horizontalPosition = 0.0f;
  private float verticalPosition = 0.0f;
  public float HorizontalPosition {
    get {
      // Warns when the axis is disabled but still returns the stored fraction.
      if (!horizontalMovementEnabled) {
        print("WARNING: HorizontalMovement is disabled!");
      }
      return horizontalPosition;
    }
    set {
      if (horizontalMovementEnabled == true) {
        if (value < 0) {
          print("WARNING: slider.HorizontalPosition can't be negative. Its value is set to 0.");
          horizontalPosition = 0.0f;
        }
        if (value > 1) {
          print("WARNING: slider.HorizontalPosition can't be greater than 1. Its value is set to 1.");
          horizontalPosition = 1.0f;
        }
        horizontalPosition = value;
        moveSliderIntoPosition();
        requireUpdate = true;
      } else {
        print("WARNING: HorizontalMovement is disabled!");
      }
    }
  }

  public float VerticalPosition {
    get {
      if (!verticalMovementEnabled) {
        print("WARNING: VerticalMovement is disabled!");
      }
      return verticalPosition;
    }
    set {
      // Vertical input is clamped before moving: 1.4 becomes 1 and -0.2 becomes 0, then the
      // transform is placed and an update pass is requested.
      if (verticalMovementEnabled == true) {
        verticalPosition = value;
        if (value < 0) {
          print("WARNING: slider.VerticalPosition can't be negative. Its value is set to 0.");
          verticalPosition = 0.0f;
        }
        if (value > 1) {
          print("WARNING: slider.VerticalPosition can't be greater than 1. Its value is set to 1.");
          verticalPosition = 1.0f;
        }
        moveSliderIntoPosition();
        requireUpdate = true;
      } else {
        print("WARNING: VerticalMovement is disabled!");
      }
    }
  }

  // Use this for initialization
  void Start () {
    // Without an explicit target the parent is moved, so the slider's collider can sit on a child
    // of the content.
    if (movableTransform == null) {
      movableTransform = transform.parent;
    }

    // The content starts at the minimum corner, keeping its z.
    movableTransform.position = new Vector3(minimumPosition.x, minimumPosition.y, 
                                            movableTransform.position.z);

    if (this.collider == null) {
      print ("ERROR: slider requires a collider in order to work.");
    }
    // Both branches give x = d/√3/width and y = d/√3/height. For d = 10 on a 1920×1080 screen,
    // that is about 0.003007 and 0.005346 per pixel, so a 160-pixel drag moves about 0.48 units.
    if (Screen.width > Screen.height) {
      cameraToWorldTransform.x = (camera_world_distance / Mathf.Sqrt(3.0f)) / (float)Screen.width;
      cameraToWorldTransform.y = cameraToWorldTransform.x * ((float)Screen.width / Screen.height);
    } else {
      cameraToWorldTransform.y = (camera_world_distance / Mathf.Sqrt(3.0f)) / (float)Screen.height;
      cameraToWorldTransform.x = cameraToWorldTransform.y * ((float)Screen.height / Screen.width);
    }
  }

  bool isVectorEqualsZero(Vector3 vec){
    if (vec.sqrMagnitude < EPSILON) {
      return true;
    }
    return false;
  }
  public bool use_char_create_bugfix = false;

  // Update is called once per frame
  void Update () {
    // Pressed frames drag; otherwise a pass runs only when one was requested, applying leftover
    // momentum.
    if (requireUpdate || mousePressed) {
      if (mousePressed== true) {
        // Keeping the last reading as previous makes each frame move by that frame's pointer delta
        // only; mousedown seeds both readings so the first delta is zero.
        previousMousePosition = currentMousePosition;
        currentMousePosition.x = Input.mousePosition.x;
        currentMousePosition.y = Input.mousePosition.y;
        if (horizontalMovementEnabled == true) {
          float x = currentMousePosition.x - previousMousePosition.x;
          x *= cameraToWorldTransform.x;
          // At 0.003007 units per pixel, one frame must move at least 34 pixels to reach 0.1 and
          // fire the first-move hook.
          if (Mathf.Abs(x) >= 0.1f && firstMoveHorizontalIndicator == true) {
            firstMoveHorizontalIndicator = false;
            if (OnFirstMoveHorizontal != null) {
              OnFirstMoveHorizontal();
            }
          }
          var xdif = new Vector3(x,0,0);
          movableTransform.Translate(xdif);
          momentum.x = x * Time.deltaTime;
          if (momentum.x != 0.0f) {
            this.mouseDragged = true;
          }
          if (momentum.x < 0) {
            is_x_negatvie = true;
          } else {
            is_x_negatvie = false;
          }
        }
        if (verticalMovementEnabled == true) {
          float y = currentMousePosition.y - previousMousePosition.y;
          y *= cameraToWorldTransform.y;
          if (Mathf.Abs(y) >= 0.1f && firstMoveVerticalIndicator == true) {
            firstMoveVerticalIndicator = false;
            if (OnFirstMoveVertical != null) {
              OnFirstMoveVertical();
            }
          }
          var ydif = new Vector3(0,y,0);

          movableTransform.Translate(ydif);
          momentum.y = y * 10.0f * Time.deltaTime;
          if (momentum.y != 0.0f) {
            this.mouseDragged = true;
          }

          if (momentum.y < 0) {
            is_y_negative = true;
          } else {
            is_y_negative = false;
          }
        }

      } else if (!isVectorEqualsZero(momentum)) {
        movableTransform.Translate(momentum);
      }

      // Clamping uses world position against the limits, after both drag and coasting, so neither
      // can leave the range.
      if (movableTransform.position.x < minimumPosition.x) {
        movableTransform.position = new Vector3(minimumPosition.x,
                                                movableTransform.position.y,
                                                movableTransform.position.z);
      }
      if (movableTransform.position.x > maximumPosition.x) {
        movableTransform.position = new Vector3(maximumPosition.x,
                                                movableTransform.position.y,
                                                movableTransform.position.z);
      }
      if (movableTransform.position.y < minimumPosition.y) {
        movableTransform.position = new Vector3(movableTransform.position.x,
                                                minimumPosition.y,
                                                movableTransform.position.z);
      }
      if (movableTransform.position.y > maximumPosition.y) {
        movableTransform.position = new Vector3(movableTransform.position.x,
                                                maximumPosition.y,
                                                movableTransform.position.z);
      }

      // Runs after clamping, so each fraction stays in 0..1 whenever maximum exceeds minimum on
      // that axis.
      calculateSliderPosition();

      requireUpdate = false;
      // requireUpdate is cleared first so that mitigateMomentum alone decides whether another idle
      // pass follows.
      mitigateMomentum();

      // Pins local y at 0.01 after every pass, whatever the drag did.
      if (use_char_create_bugfix) {
        movableTransform.transform.localPosition = new Vector3(movableTransform.transform.localPosition.x,
                                                               0.01f,
                                                               movableTransform.transform.localPosition.z);
      }
    }
  }

  void OnMouseOver() {
    if (tunnelMouseEvents == true) {
      // While hovering, every buttonHandler under the content gets mouseexit each frame, and only
      // a non-dragging pointer re-sends mouseenter to whatever the ray hits.
      buttonHandler[] buttonHandlers = movableTransform.gameObject.GetComponentsInChildren<buttonHandler>();
      foreach (buttonHandler handler in buttonHandlers) {
        handler.mouseexit();
      }
      if (mouseDragged == false) {
        // Falls back to Camera.main when TouchHandler has no current camera.
        var mouseEvent = TouchHandler.CurrentCamera;
        if (mouseEvent == null) {
          mouseEvent = Camera.main;
        }

        RaycastHit[] RaycastHits = Physics.RaycastAll(mouseEvent.ScreenPointToRay(Input.mousePosition));
        foreach (RaycastHit RaycastHit in RaycastHits) {
          RaycastHit.collider.gameObject.SendMessage("mouseenter", null, SendMessageOptions.DontRequireReceiver);
        }
      }
    }
  }

  public void mouseup() {
    // Re-entry guard; see callCounter.
    if (callCounter++>0) return;
    mousePressed = false;
    // A press that turned into a drag is not forwarded as a release, so dragging over a button
    // does not click it.
    if (tunnelMouseEvents == true && mouseDragged == false) {
      var mouseEvent = TouchHandler.CurrentCamera;
      if (mouseEvent == null) {
        mouseEvent = Camera.main;
      }

      RaycastHit[] RaycastHits = Physics.RaycastAll(mouseEvent.ScreenPointToRay(Input.mousePosition));
      foreach (RaycastHit RaycastHit in RaycastHits) {
        RaycastHit.collider.gameObject.SendMessage("mouseup", null, SendMessageOptions.DontRequireReceiver);
      }
    }
    mouseDragged = false;
    callCounter = 0;
  }

  public void mousedown() {
    if (callCounter++>0) return;
    // Re-arms the first-move hooks for this press.
    firstMoveHorizontalIndicator = firstMoveVerticalIndicator = true;
    mousePressed = true;
    previousMousePosition.x = Input.mousePosition.x;
    previousMousePosition.y = Input.mousePosition.y;
    currentMousePosition.x = Input.mousePosition.x;
    currentMousePosition.y = Input.mousePosition.y;
    if (tunnelMouseEvents == true && mouseDragged == false) {
      var mouseEvent = TouchHandler.CurrentCamera;
      if (mouseEvent == null) {
        mouseEvent = Camera.main;
      }

      RaycastHit[] RaycastHits = Physics.RaycastAll(mouseEvent.ScreenPointToRay(Input.mousePosition));
      foreach (RaycastHit RaycastHit in RaycastHits) {
        RaycastHit.collider.gameObject.SendMessage("mousedown", null, SendMessageOptions.DontRequireReceiver);
      }
    }
    // Requests a pass even if the pointer never moves, so clamping and OnPositionChanged still
    // run.
    requireUpdate = true;
    callCounter = 0;
  }
  public void OnMouseDown(){
    try {
      mousedown();
    } catch (System.StackOverflowException e) {
      print(e.StackTrace);
    }
  }
  public void OnMouseUp(){
    try {
      mouseup();    
    } catch (System.StackOverflowException e) {
      print(e.StackTrace);
    }
  }

  /// <summary>
  /// Makes the next Update run one pass while idle, re-clamping and re-raising OnPositionChanged.
  /// </summary>
  public void forceRefresh() {
    requireUpdate = true;
  }

  /// <summary>
  /// Shrinks each component toward zero in the direction recorded during the drag and stops at zero
  /// instead of crossing it. For example, 0.5 with mitigation 10 at 1/30 s becomes 0.167, then 0.
  /// </summary>
  void mitigateMomentum() {
    if (is_x_negatvie == false) {
      momentum.x -= mitigation.x * Time.deltaTime;
      if (momentum.x < 0) {
        momentum.x = 0;
      }
    } else {
      momentum.x += mitigation.x * Time.deltaTime;
      if (momentum.x > 0) {
        momentum.x = 0;
      }
    }
    if (is_y_negative == false) {
      momentum.y -= mitigation.y * Time.deltaTime;
      if (momentum.y < 0) {
        momentum.y = 0;
      }
    } else {
      momentum.y += mitigation.y * Time.deltaTime;
      if (momentum.y > 0) {
        momentum.y = 0;
      }
    }

    requireUpdate = !isVectorEqualsZero(momentum);
  }

  void calculateSliderPosition() {
    if (horizontalMovementEnabled) {
      // For example, x = 1 between 0 and 2 gives 0.5; with equal limits on an enabled axis the
      // float division yields NaN or infinity.
      horizontalPosition = ((movableTransform.position.x - minimumPosition.x))  /  (maximumPosition.x - minimumPosition.x);
    }
    if (verticalMovementEnabled) {
      verticalPosition = ((movableTransform.position.y - minimumPosition.y)) / (maximumPosition.y - minimumPosition.y);
    }

    if (OnPositionChanged != null) {
      OnPositionChanged(this);
    }
  }
  /// <summary>
  /// Reverse of calculateSliderPosition: fraction 0.5 between 0 and 2 places the axis at 1; a
  /// disabled axis keeps its current coordinate.
  /// </summary>
  void moveSliderIntoPosition() {
    float xpos = movableTransform.position.x;
    float ypos = movableTransform.position.y;
    if (horizontalMovementEnabled) {
      xpos = minimumPosition.x + (maximumPosition.x - minimumPosition.x) * horizontalPosition;
    }
    if (verticalMovementEnabled) {
      ypos = minimumPosition.y + (maximumPosition.y - minimumPosition.y) * verticalPosition;
    }
    movableTransform.position = new Vector3(xpos, ypos, movableTransform.position.z);

    if (OnPositionChanged != null) {
      OnPositionChanged(this);
    }
  }
}

/*
 * A pooled cargo box that the player's plane picks up by flying within radius, then carries on a
 * rope drawn by the line renderer while its bombing is blocked. While carried, the box trails
 * below the plane with a wobbling ease and swinging tilt, kept above the landscape. Reaching
 * destinationPoint delivers it, while enough hits on the plane or its destruction explode it; both
 * raise their event, drop the plane's subscriptions and return the box to the pool.
 */
using UnityEngine;

public class SupportBox : AObject
{
	const float RESIST = 8;
	const float VIBRATION_RATIO = 2;
	const float VIBRATION_SPEED = 3;
	const float ROTATE_ANGLE = 6;
	const float ROTATE_SPEED = 1;
	const float MESSAGE_OFFSET = 3;
	const float GRAVITY = 4;
	public LineRenderer lineRenderer;
	public Transform destinationPoint;
	public float robeLength = 1.6f;
	public float radius;
	public float hookHeight;
	public float health = 10;
	public float hitDamage = 1;
	public ProgressBar progressBar;
	public BoxFalldownAnimation falldownAnimation;

	public Airplane airplane { get; private set; }

	Player player;
	Landscape landscape;
	Vector3 vectorStart;
	Vector3 vectorEnd;
	float injury;

	void Start()
	{
		landscape = Landscape.Find();
		player = Player.Find();
		// The two tilt limits, ROTATE_ANGLE degrees either way about x from the starting normal,
		// that Update swings between.
		vectorStart = Quaternion.Euler(Vector3.right * ROTATE_ANGLE) * normal;
		vectorEnd = Quaternion.Euler(Vector3.left * ROTATE_ANGLE) * normal;
	}

	void Update()
	{
		if (airplane != null)
		{
			// The box hangs robeLength below the plane, raised to the terrain height where the
			// ground is higher.
			Vector3 endPoint = airplane.position + Vector3.down * robeLength;
			if (landscape != null)
			{
				float height = landscape.GetHeight(endPoint);
				if (height > endPoint.y)
					endPoint.y = height;
			}

			// Per-frame follow rate is RESIST plus a 0 to VIBRATION_RATIO ping-pong, times
			// deltaTime; at 60 fps it moves about 0.13 to 0.17 of the remaining way.
			float resistRatio = (RESIST + Mathf.PingPong(Time.time * VIBRATION_SPEED, VIBRATION_RATIO)) * Time.deltaTime;
			position = Vector3.Slerp(position, endPoint, resistRatio);
			normal = Vector3.Slerp(vectorStart, vectorEnd, Mathf.PingPong(Time.time * ROTATE_SPEED, 1));
		}
	}

	void LateUpdate()
	{
		if (airplane != null)
		{
			lineRenderer.SetPosition(0, airplane.position);
			// The rope ends at the hook, hookHeight along the tilted normal.
			lineRenderer.SetPosition(1, position + normal * hookHeight);
		}
	}

	void FixedUpdate()
	{
		if (airplane == null)
		{
			Airplane plane = player.plane;

			if (plane != null && Utils.IsDistanceLow(position, plane.position, radius))
				PickUp(plane);
		}
		else if (destinationPoint != null && Utils.IsDistanceLow(position, destinationPoint.position, radius))
			Delivered();
	}

	public SupportBox Instantiate(Vector3 position, Quaternion rotation)
	{
		GameObject go = SceneResources.Pop(gameObject, position, rotation);
		// The pooled object is reactivated, and Init clears state left from its last use.
		go.SetActiveRecursively(true);
		SupportBox box = go.GetComponent<SupportBox>();
		box.Init(position, rotation);

		return box;
	}

	public void Remove()
	{
		gameObject.SetActiveRecursively(false);
		SceneResources.Push(gameObject);
	}

	public void Init(Vector3 position, Quaternion rotation)
	{
		injury = 0;
		airplane = null;
		lineRenderer.SetVertexCount(0);
		progressBar.SetProgress(1);
	}

	void PickUp(Airplane plane)
	{
		airplane = plane;
		airplane.bombLauncher.Block(true);
		airplane.onHit += OnAirplaneHit;
		airplane.onDestroyed += OnAirplaneDestroyed;
		SoundManager.PlayBoxSound(false);
		lineRenderer.SetVertexCount(2);
	}

	void Delivered()
	{
		if (onDelivered != null)
			onDelivered(this);

		Drop();
		Remove();
	}

	void Drop()
	{
		// Must run while airplane is non-null, since it unsubscribes from it and unblocks its
		// bombs.
		airplane.onDestroyed -= OnAirplaneDestroyed;
		airplane.onHit -= OnAirplaneHit;
		airplane.bombLauncher.Block(false);
		airplane = null;
		lineRenderer.SetVertexCount(0);
	}

	void Explode()
	{
		if (onExploded != null)
			onExploded(this);

		Drop();
		if (falldownAnimation != null)
			falldownAnimation.Instantiate(position, rotation);

		Remove();
	}

	void OnAirplaneDestroyed(Target target)
	{
		Explode();
	}

	void OnAirplaneHit(Target target, Damage damage)
	{
		// Each plane hit adds a fixed hitDamage whatever the damage; e.g. health 10 and hitDamage
		// 1 explode on the tenth hit, with the bar going from 0.9 down to 0.1 before that.
		injury += hitDamage;
		if (injury >= health)
			Explode();
		else
			progressBar.SetProgress(1 - injury / health);
	}

	public event System.Action<SupportBox> onDelivered;
	public event System.Action<SupportBox> onExploded;

	void OnDrawGizmosSelected()
	{
		Gizmos.color = Color.yellow;
		Gizmos.DrawWireSphere(transform.position, radius);
	}
}

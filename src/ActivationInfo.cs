/// <summary>
/// Holds one activation's data in private fields that are reached only through paired Get and Set
/// methods: an attempt count, owner, key and email strings, an active flag, and an edition and
/// status typed by enums nested in Database. The constructor sets nothing, so until the setters run
/// the strings are null, the count is zero, the flag is false and both enums hold their default
/// value.
/// </summary>
public sealed class ActivationInfo
	{
	
	private int attempts;
	private string owner;
	private bool active;
	private Database.Edition edition;
	private Database.ActivationStatus status;
	private string key;
	private string email;
	
	public ActivationInfo()
		{
		}
	
	public int GetAttempts()
		{
		return attempts;
		}
	
	public void SetAttempts(int attempts)
		{
		this.attempts = attempts;
		}
	
	public string GetOwner()
		{
		return owner;
		}
	
	public void SetOwner(string owner)
		{
		this.owner = owner;
		}
	
	public bool GetActive()
		{
		return active;
		}
	
	public void SetActive(bool active)
		{
		this.active = active;
		}
	
	public Database.Edition GetEdition()
		{
		return edition;
		}
	
	public void SetEdition(Database.Edition edition)
		{
		this.edition = edition;
		}
	
	public Database.ActivationStatus GetStatus()
		{
		return status;
		}
	
	public void SetStatus(Database.ActivationStatus status)
		{
		this.status = status;
		}
	
	public string GetKey()
		{
		return key;
		}
	
	public void SetKey(string key)
		{
		this.key = key;
		}
	
	public string GetEmail()
		{
		return email;
		}
	
	public void SetEmail(string email)
		{
		this.email = email;
		}
	}

/// <summary>
/// Hands out one shared T, created with its parameterless constructor on the first read of
/// Instance; later reads return that same object.
/// </summary>
public class Singleton<T> where T : class, new()
{
    protected static volatile T instance = null;
    protected static object syncRoot = new object();
    public static T Instance
    {
        get
        {
            if (instance == null) 
            {  
                lock (syncRoot)
                { 
                    if (instance == null)
                        instance = new T(); 
                }
                if (instance == null) 
                {
                    //자바와 다르게, 자바는 instance를 생성해서 처리를 하는데, c#은 java singleton을 처리를 하지 못해(스레드에 대한 락을 걸지 못해서) 이런식으로 처리 instance를 생성해서 리턴을 해줘야하는데 할 수 없으니, null을 리턴하여 오류를 발생하게 하고 로그를 남길 수 있도록 함. 
                    UnityEngine.Debug.Log("Nothing" + instance.ToString());
                    return null;
                }   
            } 
            return instance;
        }
    }
}

using UnityEngine;

/// <summary>
/// 输入：the finger's move each frame
/// </summary>
public class GL_Input : Singleton<GL_Input>
{
    public InputInfo _inputInfo = new InputInfo();
    private Vector3 _lastPosition;

    public void DoUpdate()
    {
        if (Input.GetMouseButton(0))
        {
            Vector3 position = Input.mousePosition;
            // The first held frame has no move; a release keeps the last move for the ball.
            if (_inputInfo._isMouseDown == false)
            {
                _lastPosition = position;
            }
            _inputInfo._mouseMove = new Vector3(position.x - _lastPosition.x, 0, position.y - _lastPosition.y);
            _inputInfo._isMouseDown = true;
            _lastPosition = position;
        }
        else
        {
            _inputInfo._isMouseDown = false;
        }
    }

    public class InputInfo
    {
        public bool _isMouseDown;
        public Vector3 _mouseMove;

        public void Clear()
        {
            _isMouseDown = false;
            _mouseMove = Vector3.zero;
        }
    }
}
